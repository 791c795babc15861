/*
 * Maps the stored difficulty to a number: Expert gives 3, Normal 2, Basic 1, and any other value
 * 0. The level comes from the constructor or the difflevel setter.
 */
using UnityEngine;

namespace WelraVia.JB.Game
{
    public class MowgliStrategy : IStrategyNew
    {

        public MowgliStrategy(int level)
        {
            difflevel = level;
        }

        public int difflevel { get; set; }

        public int attackStrategy()
        {
            int returnVal = 0;

            if (difflevel == (int)Enums.AIDifficulty.Expert)
            {
                returnVal = 3;
            }
            else if (difflevel == (int)Enums.AIDifficulty.Normal)
            {
                returnVal = 2;
            }
            else if (difflevel == (int)Enums.AIDifficulty.Basic)
            {
                returnVal = 1;
            }

            return returnVal;
        }

        public void setLevel(int level)
        {
        }
    }
}
