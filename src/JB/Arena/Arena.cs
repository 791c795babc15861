/*
 * Plain data holder for arena progress, filled from JSON by ArenaService and read by
 * ArenaMediator.
 */
using UnityEngine;
using WelraVia.JB.Episodes;

namespace WelraVia.JB.Arena
{
    public class Arena : IArena, IPersistable
    {

        #region IPersistable implementation

        public int NumberOfLevelsRemaining
        {
            get;
            set;
        }

        public string CurrentLevel
        {
            get;
            set;
        }

        #endregion

      
    }


}
