/*
 * Product id strings used as keys for product definitions. Each group joins a shared prefix with a
 * suffix, so the prefix field must be declared above the fields built from it: static readonly
 * initializers run in textual order, and one built earlier would see a null prefix and hold only
 * its suffix. Real-money ids start with one prefix. Video ids start with video.package, and the
 * other in-game ids start with local.package.
 */
namespace Briletec
{
    public class ProductIds
    {
        /// <summary>
        /// Prefix for every real-money id. ProductService looks up both the payment product and the
        /// definition with a receipt's productID, so a definition's ProductId must equal that
        /// receipt id exactly.
        /// </summary>
        public static readonly string REAL_MONEY_PACKAGE_ID = "com.velvaza.briletec";
        public static readonly string REAL_MONEY_PACKAGE_HCPACKAGE_1 = REAL_MONEY_PACKAGE_ID + ".hcpackage.1";
        public static readonly string REAL_MONEY_PACKAGE_HCPACKAGE_2 = REAL_MONEY_PACKAGE_ID + ".hcpackage.2";
        public static readonly string REAL_MONEY_PACKAGE_HCPACKAGE_3 = REAL_MONEY_PACKAGE_ID + ".hcpackage.3";
        public static readonly string REAL_MONEY_PACKAGE_HCPACKAGE_4 = REAL_MONEY_PACKAGE_ID + ".hcpackage.4";
        public static readonly string REAL_MONEY_PACKAGE_HCPACKAGE_5 = REAL_MONEY_PACKAGE_ID + ".hcpackage.5";
        public static readonly string REAL_MONEY_PACKAGE_HCPACKAGE_6 = REAL_MONEY_PACKAGE_ID + ".hcpackage.6";

        /// <summary>
        /// A second set of the same six packages, each with .p100 appended, for example the prefix
        /// plus .hcpackage.1.p100.
        /// </summary>
        public static readonly string REAL_MONEY_PACKAGE_HCPACKAGE_1_PT_100 = REAL_MONEY_PACKAGE_ID + ".hcpackage.1.p100";
        public static readonly string REAL_MONEY_PACKAGE_HCPACKAGE_2_PT_100 = REAL_MONEY_PACKAGE_ID + ".hcpackage.2.p100";
        public static readonly string REAL_MONEY_PACKAGE_HCPACKAGE_3_PT_100 = REAL_MONEY_PACKAGE_ID + ".hcpackage.3.p100";
        public static readonly string REAL_MONEY_PACKAGE_HCPACKAGE_4_PT_100 = REAL_MONEY_PACKAGE_ID + ".hcpackage.4.p100";
        public static readonly string REAL_MONEY_PACKAGE_HCPACKAGE_5_PT_100 = REAL_MONEY_PACKAGE_ID + ".hcpackage.5.p100";
        public static readonly string REAL_MONEY_PACKAGE_HCPACKAGE_6_PT_100 = REAL_MONEY_PACKAGE_ID + ".hcpackage.6.p100";

        /// <summary>
        /// Four limited offers, numbered 1 to 4 under the same prefix.
        /// </summary>
        public static readonly string REAL_MONEY_PACKAGE_LIMITEDOFFER_1 = REAL_MONEY_PACKAGE_ID + ".limitedoffer.1";
        public static readonly string REAL_MONEY_PACKAGE_LIMITEDOFFER_2 = REAL_MONEY_PACKAGE_ID + ".limitedoffer.2";
        public static readonly string REAL_MONEY_PACKAGE_LIMITEDOFFER_3 = REAL_MONEY_PACKAGE_ID + ".limitedoffer.3";
        public static readonly string REAL_MONEY_PACKAGE_LIMITEDOFFER_4 = REAL_MONEY_PACKAGE_ID + ".limitedoffer.4";

        /// <summary>
        /// Ids of products paid for by watching a video; ProductService finds them through their
        /// Price.Video name, and only if the id is also in its VideoPackageList.
        /// </summary>
        public static readonly string LOCAL_PACKACGE_VIDEO_ID = "video.package";
        public static readonly string LOCAL_PACKACGE_VIDEO_HC = LOCAL_PACKACGE_VIDEO_ID + ".hc";
        public static readonly string LOCAL_PACKACGE_VIDEO_ENERGY = LOCAL_PACKACGE_VIDEO_ID + ".energy";
        public static readonly string LOCAL_PACKACGE_VIDEO_DOUBLE_LEVEL_REWARD = LOCAL_PACKACGE_VIDEO_ID + ".doublelevelreward";
        public static readonly string LOCAL_PACKACGE_VIDEO_BOTTLE = LOCAL_PACKACGE_VIDEO_ID + ".bottle";

        /// <summary>
        /// Standalone ids that use no shared prefix field.
        /// </summary>
        public static readonly string LOCAL_PACKACGE_HC_RETRY_CATCH = "local.package.hc.retrycatch";
        public static readonly string LOCAL_PACKAGE_ENERGY_REFILL = "local.package.energyrefill";

        /// <summary>
        /// Three soft-currency packages, numbered 1 to 3.
        /// </summary>
        public static readonly string LOCAL_PACKAGE_SC_ID = "local.package.scpackage";
        public static readonly string LOCAL_PACKAGE_SC_1 = LOCAL_PACKAGE_SC_ID + ".1";
        public static readonly string LOCAL_PACKAGE_SC_2 = LOCAL_PACKAGE_SC_ID + ".2";
        public static readonly string LOCAL_PACKAGE_SC_3 = LOCAL_PACKAGE_SC_ID + ".3";

        /// <summary>
        /// Two timer box sizes, small and big.
        /// </summary>
        public static readonly string LOCAL_PACKAGE_TIMER_ID = "local.package.timer";
        public static readonly string LOCAL_PACKAGE_TIMER_BOX_SMALL = LOCAL_PACKAGE_TIMER_ID + ".small";
        public static readonly string LOCAL_PACKAGE_TIMER_BOX_BIG = LOCAL_PACKAGE_TIMER_ID + ".big";

        /// <summary>
        /// Six tackle boxes: equipment or consumables, each in small, medium or big.
        /// </summary>
        public static readonly string LOCAL_PACKAGE_TACKLE_BOX_ID = "local.package.tacklebox";
        public static readonly string LOCAL_PACKAGE_TACKLE_BOX_EQUIPMENT_SMALL = LOCAL_PACKAGE_TACKLE_BOX_ID + ".equipment.small";
        public static readonly string LOCAL_PACKAGE_TACKLE_BOX_EQUIPMENT_MEDIUM = LOCAL_PACKAGE_TACKLE_BOX_ID + ".equipment.medium";
        public static readonly string LOCAL_PACKAGE_TACKLE_BOX_EQUIPMENT_BIG = LOCAL_PACKAGE_TACKLE_BOX_ID + ".equipment.big";
        public static readonly string LOCAL_PACKAGE_TACKLE_BOX_CONSUMABLES_SMALL = LOCAL_PACKAGE_TACKLE_BOX_ID + ".consumables.small";
        public static readonly string LOCAL_PACKAGE_TACKLE_BOX_CONSUMABLES_MEDIUM = LOCAL_PACKAGE_TACKLE_BOX_ID + ".consumables.medium";
        public static readonly string LOCAL_PACKAGE_TACKLE_BOX_CONSUMABLES_BIG = LOCAL_PACKAGE_TACKLE_BOX_ID + ".consumables.big";

        /// <summary>
        /// One id per booster, four in all.
        /// </summary>
        public static readonly string LOCAL_PACKAGE_BOOSTER_ID = "local.package.booster";
        public static readonly string LOCAL_PACKAGE_BOOSTER_DYNAMITE = LOCAL_PACKAGE_BOOSTER_ID + ".dynamite";
        public static readonly string LOCAL_PACKAGE_BOOSTER_SONAR = LOCAL_PACKAGE_BOOSTER_ID + ".sonar";
        public static readonly string LOCAL_PACKAGE_BOOSTER_SUPERPULL = LOCAL_PACKAGE_BOOSTER_ID + ".superpull";
        public static readonly string LOCAL_PACKAGE_BOOSTER_SLOWMO = LOCAL_PACKAGE_BOOSTER_ID + ".slowmo";
    }
}
