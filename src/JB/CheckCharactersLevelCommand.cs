/*
 * Levels up each injected character while its level points reach the configured threshold for its
 * current level.
 */
using System.Collections.Generic;

using strange.extensions.command.impl;

namespace WelraVia.JB
{
    public class CheckCharactersLevelCommand : Command
    {
        public CheckCharactersLevelCommand()
        { }

        [Inject]
        public List<Character> Characters { get; set; }
        [Inject]
        public ILevelUpConfig LevelUpConfig { get; set; }

        public override void Execute()
        {
            foreach (Character character in Characters)
            {
                int levelPoint = character.LevelPoints;
                // levelPoint is read once and not reduced. The loop ends when the rising threshold
                // passes it or when UpgradeLevel refuses. With 25 × level and 60 points, a level 1
                // character reaches level 3.
                while (levelPoint >= LevelUpConfig.GetThresholdForLevel(character.Level))
                {
                    if (!character.UpgradeLevel(LevelUpConfig))
                    {
                        break;
                    }
                }
            }
        }
    }
}
