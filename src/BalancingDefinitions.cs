/*
 * Gathers one instance of each balancing definition list type from Briletec.Definition into one
 * object, so all tuning tables can be passed around together. The fields are public and start as
 * null; nothing in this class assigns them, so each must be set before it is read.
 */
using Briletec.Definition;

namespace Briletec
{
    public class BalancingDefinitions
    {
        public EquipmentDefinitionList EquipmentDefinitionList;
        public FishDefinitionList FishDefinitionList;
        public GachaBoxDefinitionList GachaBoxDefinitionList;
        public SpotDefinitionList SpotDefinitionList;
        public SpotQuestDefinitionList SpotQuestDefinitionList;
        public PlayerLevelDefinitionList PlayerLevelDefinitionList;
        public DailyChallengeDefinitionList DailyChallengeDefinitionList;
        public DailyQuestDefinitionList DailyQuestDefinitionList;
        public WeeklyQuestDefinitionList WeeklyQuestDefinitionList;
        public CardUpgradeDefinitionList CardUpgradeDefinitionList;
        public EquipmentUpgradeDefinitionList EquipmentUpgradeDefinitionList;
        public FishUpgradeDefinitionList FishUpgradeDefinitionList;
        public ShipUpgradeDefinitionList ShipUpgradeDefinitionList;
    }
}
