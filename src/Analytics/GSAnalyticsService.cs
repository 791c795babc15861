/*
 * Sends game-economy analytics events to GameSparks. Each public method builds a LogEventRequest
 * with a fixed event key, copies its arguments in as string attributes and sends it. The response
 * callback writes either the error JSON or a success line to the Unity console. Nothing is
 * returned, and no state is shared between calls. The injected player, opponent, character and
 * spell are not read by these methods.
 */
using System;
using UnityEngine;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Requests;
using WelraVia.Analytics.Service;

namespace WelraVia.Analytics
{
    public class GSAnalyticsService : IGSAnalyticsService
    {
        [Inject]
        private JB.IPlayer Player { get; set; }

        [Inject]
        private JB.IOpponent Opponent { get; set; }

        [Inject]
        private JB.Character Character { get; set; }

        [Inject]
        private JB.Spell Spell { get; set; }

        public void GSStore(string ItemName,
                        DateTime TimeStamp,
                        string Type,
                        int Amount,
                        string Currency,
                        string Context,
                         string GAContext)
        {


            var request = new LogEventRequest();
            // DateTime.ToString and int.ToString use the current culture, so the text format of
            // TimeStamp and Amount follows the device locale.
            request.SetEventKey("GSStore")
                .SetEventAttribute("ItemName", ItemName)
                .SetEventAttribute("TimeStamp", TimeStamp.ToString())
                .SetEventAttribute("Type", Type)
                .SetEventAttribute("Amount", Amount.ToString())
                .SetEventAttribute("Currency", Currency)
                .SetEventAttribute("Context", Context)
                .SetEventAttribute("GAContext", GAContext)
                .Send((response) =>
                {
                    // The callback runs once GameSparks answers. A failed send is only logged, not
                    // retried or reported to the caller.
                    if (response.HasErrors)
                    {
                        Debug.Log("Response has errors:" + response.Errors.JSON);
                    }
                    else
                    {
                        Debug.Log("Successfully sent GSStore Hit");
                    }
                });


        }

        /// <summary>
        /// Works like GSStore, but uses the event key CoinSink and leaves out the GAContext
        /// attribute.
        /// </summary>
        public void CoinSink(
                   string ItemName,
                   DateTime TimeStamp,
                   string Type,
                   int Amount,
                   string Currency,
                                 string Context)
        {


            var request = new LogEventRequest();
            // Attributes are set in the same order as in GSStore, and each value is converted to a
            // string before sending.
            request.SetEventKey("CoinSink")
                .SetEventAttribute("ItemName", ItemName)
                .SetEventAttribute("TimeStamp", TimeStamp.ToString())
                .SetEventAttribute("Type", Type)
                .SetEventAttribute("Amount", Amount.ToString())
                .SetEventAttribute("Currency", Currency)
                .SetEventAttribute("Context", Context)
                .Send((response) =>
                {
                    if (response.HasErrors)
                    {
                        Debug.Log("Response has errors:" + response.Errors.JSON);
                    }
                    else
                    {
                        Debug.Log("Successfully sent GSStore Hit");
                    }
                });
        }




    }
}
