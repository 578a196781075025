namespace Briletec
{
    /// <summary>
    /// Badge on one equipment type of one region's set, shown while a part of that type and
    /// region can be upgraded.
    /// </summary>
    public class EquipmentNotificationBadgeWidget : AbstractNotificationBadgeWidget
    {
        private EquipmentTypeEnum equipmentType;
        private EnvironmentCategoryEnum environmentCategory;

        void Awake()
        {
            gameObject.SetActive(false);
            InGameNotificationType = InGameNotificationType.EQUIPMENT_UPGRADE;
        }

        /// <summary>
        /// Refreshes at once, so a badge moved to another type or region never shows the old
        /// state.
        /// </summary>
        public void ChangeProperties(EquipmentTypeEnum equipmentType, EnvironmentCategoryEnum environmentCategory)
        {
            this.equipmentType = equipmentType;
            this.environmentCategory = environmentCategory;
            RefreshBadge();
        }

        protected override void RefreshBadge()
        {
            var isBadgeVisible = inGameNotificationService.EquipmentToUpgrade.Exists(
                definition => definition.EquipmentType == equipmentType && definition.EnvironmentCategory == environmentCategory);

            gameObject.SetActive(isBadgeVisible);
        }
    }
}
