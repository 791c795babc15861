/*
 * Saves a deck as two encrypted JSON files, one for its character list and one for its spell list,
 * under a Decks folder in Unity's persistent data path. It reports the outcome through
 * serviceResponse. Initialize, the injector's post-construct step, must run before SaveDeck,
 * because the signal it dispatches on is created there.
 */
using JalbeTec.Global.Utilities;
using System.Collections.Generic;
using System.Text;
using strange.extensions.signal.impl;
using UnityEngine;

namespace WelraVia.JB.MultiDeck
{
    public class MultiDeckService : IMultiDeckService
    {
        private string persistencePath = Application.persistentDataPath;
        public Signal<ServiceStatus, string> serviceResponse { get; set; }
         /// <summary>
         /// Subfolder name joined to persistencePath. SaveDeck declares a local of the same name,
         /// so inside that loop this field is reached only as this.path.
         /// </summary>
         private string path = "Decks";

        public MultiDeckService()
        {
        }

        [PostConstruct(1)]
        public void Initialize()
        {
            serviceResponse = new Signal<ServiceStatus, string>();
        }

        /*
       * persistance path is combination of decks and saved decks file names
       */
        public void SaveDeck(byte deckIndex, List<string> newCharacters, List<string> newSpells)
        {
            try
            {
                //Create one Json string for characters and one for spells
                string characters = FileIO.SerializeToString(newCharacters);
                string spells = FileIO.SerializeToString(newSpells);

                string[] arr = new string[] { characters, spells };

                // Index 0 writes characters and index 1 writes spells, so deck 3 yields 3_0.json
                // and 3_1.json. FileIO.Write replaces only a file that already exists at that
                // name.
                for (int i = 0; i < 2; i++)
                {
                    StringBuilder fileName = new StringBuilder(deckIndex.ToString());
                    fileName.Append("_" + i.ToString()+".json");

                    string path = System.IO.Path.Combine(persistencePath, this.path);
                    string encryptedData = AES.Encrypt(arr[i], "<AES_PASSCODE>");
                    FileIO.Write(path, fileName.ToString(), encryptedData);
                }

                serviceResponse.Dispatch(ServiceStatus.SUCCESS, "SUCESS");
            }
            catch(System.Exception e)
            {
                // An exception from serialization, encryption or the write is reported as FAILURE
                // with its message instead of propagating.
                serviceResponse.Dispatch(ServiceStatus.FAILURE, e.Message);
            }
        }

        public List<T> GetDeck<T>(byte deckIndex)
        {
            return null;
        }
    }
}
