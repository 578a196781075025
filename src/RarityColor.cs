/*
 * Maps each of the five rarities, COMMON through SUPREME, to a color for five uses: bright text,
 * dark text, background, fish grid and fish catch. Each use has one public static field per rarity
 * and one getter that switches on the rarity and returns that field. The getters therefore return
 * whatever the fields hold at call time, and any rarity outside the five falls through to
 * Color.black.
 */
namespace Briletec {
    using UnityEngine;

    internal class RarityColor {

        /// <summary>
        /// These fields are static and not readonly, so assigning one changes what its getter
        /// returns for every caller from then on. Every entry in this class passes 255 as its last
        /// argument.
        /// </summary>
        public static Color TextColorBright_COMMON = ColorHelper.ColorFromRGBA(195, 195, 195, 255);
        public static Color TextColorBright_RARE = ColorHelper.ColorFromRGBA(169, 239, 145, 255);
        public static Color TextColorBright_EPIC = ColorHelper.ColorFromRGBA(169, 213, 255, 255);
        public static Color TextColorBright_LEGENDARY = ColorHelper.ColorFromRGBA(221, 178, 243, 255);
        public static Color TextColorBright_SUPREME = ColorHelper.ColorFromRGBA(248, 217, 111, 255);

        /// <summary>
        /// RARE and EPIC both use (255, 255, 255), and LEGENDARY and SUPREME share (134, 61, 17).
        /// That leaves three distinct dark text values across the five rarities.
        /// </summary>
        public static Color TextColorDark_COMMON = ColorHelper.ColorFromRGBA(9, 37, 59, 255);
        public static Color TextColorDark_RARE = ColorHelper.ColorFromRGBA(255, 255, 255, 255);
        public static Color TextColorDark_EPIC = ColorHelper.ColorFromRGBA(255, 255, 255, 255);
        public static Color TextColorDark_LEGENDARY = ColorHelper.ColorFromRGBA(134, 61, 17, 255);
        public static Color TextColorDark_SUPREME = ColorHelper.ColorFromRGBA(134, 61, 17, 255);

        /// <summary>
        /// RARE through SUPREME hold the same values as the matching FishColorGrid fields below.
        /// They are separate fields, so reassigning one set does not change the other.
        /// </summary>
        public static Color BackgroundColor_COMMON = ColorHelper.ColorFromRGBA(244, 241, 222, 255);
        public static Color BackgroundColor_RARE = ColorHelper.ColorFromRGBA(255, 193, 94, 255);
        public static Color BackgroundColor_EPIC = ColorHelper.ColorFromRGBA(225, 85, 84, 255);
        public static Color BackgroundColor_LEGENDARY = ColorHelper.ColorFromRGBA(203, 128, 242, 255);
        public static Color BackgroundColor_SUPREME = ColorHelper.ColorFromRGBA(255, 255, 0, 255);


        /// <summary>
        /// Fish grid colors differ from the backgrounds only for COMMON, which uses (114, 103, 114)
        /// instead of (244, 241, 222).
        /// </summary>
        public static Color FishColorGrid_COMMON = ColorHelper.ColorFromRGBA(114, 103, 114, 255);
        public static Color FishColorGrid_RARE = ColorHelper.ColorFromRGBA(255, 193, 94, 255);
        public static Color FishColorGrid_EPIC = ColorHelper.ColorFromRGBA(225, 85, 84, 255);
        public static Color FishColorGrid_LEGENDARY = ColorHelper.ColorFromRGBA(203, 128, 242, 255);
        public static Color FishColorGrid_SUPREME = ColorHelper.ColorFromRGBA(255, 255, 0, 255);

        /// <summary>
        /// Every catch color is (114, 103, 114), the same as FishColorGrid_COMMON.
        /// GetFishColorCatch therefore returns one color for all five rarities unless a field is
        /// reassigned.
        /// </summary>
        public static Color FishColorCatch_COMMON = ColorHelper.ColorFromRGBA(114, 103, 114, 255);
        public static Color FishColorCatch_RARE = ColorHelper.ColorFromRGBA(114, 103, 114, 255);
        public static Color FishColorCatch_EPIC = ColorHelper.ColorFromRGBA(114, 103, 114, 255);
        public static Color FishColorCatch_LEGENDARY = ColorHelper.ColorFromRGBA(114, 103, 114, 255);
        public static Color FishColorCatch_SUPREME = ColorHelper.ColorFromRGBA(114, 103, 114, 255);

        /// <summary>
        /// For example, RarityEnum.EPIC returns TextColorBright_EPIC, built from (169, 213, 255,
        /// 255). A value cast from an int that matches none of the five cases returns Color.black.
        /// </summary>
        public static Color GetTextColorBright(RarityEnum rarity) {
            switch (rarity) {
                case RarityEnum.COMMON:
                    return TextColorBright_COMMON;
                case RarityEnum.RARE:
                    return TextColorBright_RARE;
                case RarityEnum.EPIC:
                    return TextColorBright_EPIC;
                case RarityEnum.LEGENDARY:
                    return TextColorBright_LEGENDARY;
                case RarityEnum.SUPREME:
                    return TextColorBright_SUPREME;
                default:
                    return Color.black;
            }
        }

        /// <summary>
        /// RarityEnum.RARE and RarityEnum.EPIC both return the same white value here. An unmatched
        /// value returns Color.black, which is not the COMMON dark color (9, 37, 59).
        /// </summary>
        public static Color GetTextColorDark(RarityEnum rarity) {
            switch (rarity) {
                case RarityEnum.COMMON:
                    return TextColorDark_COMMON;
                case RarityEnum.RARE:
                    return TextColorDark_RARE;
                case RarityEnum.EPIC:
                    return TextColorDark_EPIC;
                case RarityEnum.LEGENDARY:
                    return TextColorDark_LEGENDARY;
                case RarityEnum.SUPREME:
                    return TextColorDark_SUPREME;
                default:
                    return Color.black;
            }
        }

        /// <summary>
        /// Works the same way as the text getters. For example, RarityEnum.SUPREME returns the
        /// value built from (255, 255, 0, 255).
        /// </summary>
        public static Color GetBackgroundColor(RarityEnum rarity) {
            switch (rarity) {
                case RarityEnum.COMMON:
                    return BackgroundColor_COMMON;
                case RarityEnum.RARE:
                    return BackgroundColor_RARE;
                case RarityEnum.EPIC:
                    return BackgroundColor_EPIC;
                case RarityEnum.LEGENDARY:
                    return BackgroundColor_LEGENDARY;
                case RarityEnum.SUPREME:
                    return BackgroundColor_SUPREME;
                default:
                    return Color.black;
            }
        }

        /// <summary>
        /// Returns the same values as GetBackgroundColor for every rarity except COMMON, as long as
        /// the fields keep their initial values.
        /// </summary>
        public static Color GetFishColorGrid(RarityEnum rarity) {
            switch (rarity) {
                case RarityEnum.COMMON:
                    return FishColorGrid_COMMON;
                case RarityEnum.RARE:
                    return FishColorGrid_RARE;
                case RarityEnum.EPIC:
                    return FishColorGrid_EPIC;
                case RarityEnum.LEGENDARY:
                    return FishColorGrid_LEGENDARY;
                case RarityEnum.SUPREME:
                    return FishColorGrid_SUPREME;
                default:
                    return Color.black;
            }
        }

        /// <summary>
        /// Returns (114, 103, 114, 255) for each of the five rarities and Color.black for anything
        /// else, while the fields are unchanged.
        /// </summary>
        public static Color GetFishColorCatch(RarityEnum rarity) {
            switch (rarity) {
                case RarityEnum.COMMON:
                    return FishColorCatch_COMMON;
                case RarityEnum.RARE:
                    return FishColorCatch_RARE;
                case RarityEnum.EPIC:
                    return FishColorCatch_EPIC;
                case RarityEnum.LEGENDARY:
                    return FishColorCatch_LEGENDARY;
                case RarityEnum.SUPREME:
                    return FishColorCatch_SUPREME;
                default:
                    return Color.black;
            }
        }
    }
}
