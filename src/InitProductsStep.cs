/*
 * Fills the product catalogue at startup and hands its real-money part to the payment layer.
 * Execute first registers each ProductDefinition with productService, then appends ids to
 * productService's RealMoneyPackageList and VideoPackageList, then passes RealMoneyPackageList to
 * paymentService.Initialize, and finally reports the finished stage to trackingService. Each
 * definition pairs a price with a payout and optional display metadata. A price is one of these: a
 * real-money package id, an HC cost, a video name, a time value, or a video name plus a time
 * value. The three injected services are the only shared state, and both id lists live on
 * productService rather than on this class.
 */
using System.Collections.Generic;
using Zenject;

namespace Briletec
{
    /// <summary>
    /// Startup step whose work all happens in Execute; it keeps no state of its own beyond the
    /// injected services.
    /// </summary>
    public class InitProductsStep : AStep
    {
        /// <summary>
        /// Zenject fills [Inject] fields after the constructor has run, so these services are still
        /// null inside the constructor and are only usable from Execute onward.
        /// </summary>
        [Inject]
        private ProductService productService;

        /// <summary>
        /// Receives the finished real-money id list near the end of Execute.
        /// </summary>
        [Inject]
        private PaymentService paymentService;

        /// <summary>
        /// Used once, after catalogue and payment setup, to record that this loading stage
        /// finished.
        /// </summary>
        [Inject]
        private TrackingService trackingService;

        /// <summary>
        /// Left empty because dependencies arrive by field injection instead of constructor
        /// parameters.
        /// </summary>
        public InitProductsStep()
        {}

        protected override void Execute ()
        {
            // Definitions go in first, so that by the time the lists are filled every listed id
            // has already been defined in this run.
            InitProductDefinitions ();
            // Must come before the next line, because paymentService.Initialize is handed
            // RealMoneyPackageList itself; swapping the two calls would pass a list without these
            // sixteen ids.
            InitProductLists ();
			// From this step, only real-money ids reach the payment service; video-, time- and
			// HC-priced products never pass through it.
			paymentService.Initialize (productService.RealMoneyPackageList);
            // Runs last, so the stage is reported only after the payment service has its list; an
            // exception in any earlier call skips this report.
            trackingService.TrackAppLoading(AppLoadingStep.InitGameProductsComplete);
        }

        #region product init methods

        /// <summary>
        /// Registers every product with productService in groups: real-money currency packs, their
        /// bonus variants, real-money limited offers, timer boxes, video rewards, HC-priced packs
        /// and, through the final call, boosters. Real-money products use their own ProductId as
        /// Price.RealMoneyPackage, so the store package and the catalogue entry share one id.
        /// </summary>
        private void InitProductDefinitions()
        {
            // Base pack 1 pays 80 units of item 101 of type CURRENCY. Packs 1 to 6 grow 80, 500,
            // 1200, 2500, 6500, 14000, and each icon is named after its pack number.
            productService.AddProductDefinition (new ProductDefinition {
                ProductId = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_1,
                MetaData = new ProductMetaData {
                    ShowSuccessPopup = true,
                    ProductIcon = "HC_Package_1",
                },
                Payout = new ProductPayout {
                    Item = new ProductItem {
                        ItemType = ItemTypeEnum.CURRENCY,
                        ItemId = 101,
                        Amount = 80,
                    },
                },
                Price = new ProductPrice {
                    RealMoneyPackage = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_1,
                },
            });

            // Same shape as pack 1, with only id, icon and amount changed, here 500 units.
            productService.AddProductDefinition (new ProductDefinition {
                ProductId = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_2,
                MetaData = new ProductMetaData {
                    ShowSuccessPopup = true,
                    ProductIcon = "HC_Package_2",
                },
                Payout = new ProductPayout {
                    Item = new ProductItem {
                        ItemType = ItemTypeEnum.CURRENCY,
                        ItemId = 101,
                        Amount = 500,
                    },
                },
                Price = new ProductPrice {
                    RealMoneyPackage = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_2,
                },
            });

            // A new pack is added by copying one of these blocks and also adding its id to
            // RealMoneyPackageList in InitProductLists; a definition alone never reaches the
            // payment service.
            productService.AddProductDefinition (new ProductDefinition {
                ProductId = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_3,
                MetaData = new ProductMetaData {
                    ShowSuccessPopup = true,
                    ProductIcon = "HC_Package_3",
                },
                Payout = new ProductPayout {
                    Item = new ProductItem {
                        ItemType = ItemTypeEnum.CURRENCY,
                        ItemId = 101,
                        Amount = 1200,
                    },
                },
                Price = new ProductPrice {
                    RealMoneyPackage = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_3,
                },
            });

            // 2500 units, a little over twice pack 3's 1200.
            productService.AddProductDefinition (new ProductDefinition {
                ProductId = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_4,
                MetaData = new ProductMetaData {
                    ShowSuccessPopup = true,
                    ProductIcon = "HC_Package_4",
                },
                Payout = new ProductPayout {
                    Item = new ProductItem {
                        ItemType = ItemTypeEnum.CURRENCY,
                        ItemId = 101,
                        Amount = 2500,
                    },
                },
                Price = new ProductPrice {
                    RealMoneyPackage = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_4,
                },
            });

            // 6500 units, 2.6 times pack 4.
            productService.AddProductDefinition (new ProductDefinition {
                ProductId = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_5,
                MetaData = new ProductMetaData {
                    ShowSuccessPopup = true,
                    ProductIcon = "HC_Package_5",
                },
                Payout = new ProductPayout {
                    Item = new ProductItem {
                        ItemType = ItemTypeEnum.CURRENCY,
                        ItemId = 101,
                        Amount = 6500,
                    },
                },
                Price = new ProductPrice {
                    RealMoneyPackage = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_5,
                },
            });

            // Largest base pack: 14000 units, 175 times the 80 of pack 1.
            productService.AddProductDefinition (new ProductDefinition {
                ProductId = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_6,
                MetaData = new ProductMetaData {
                    ShowSuccessPopup = true,
                    ProductIcon = "HC_Package_6",
                },
                Payout = new ProductPayout {
                    Item = new ProductItem {
                        ItemType = ItemTypeEnum.CURRENCY,
                        ItemId = 101,
                        Amount = 14000,
                    },
                },
                Price = new ProductPrice {
                    RealMoneyPackage = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_6,
                },
            });

            // Bonus variant of pack 1. Bonus = 100 goes with a payout of 160, twice the base 80,
            // but the doubled amount is written out, not computed from Bonus. It reuses the base
            // icon but has its own real-money id.
            productService.AddProductDefinition (new ProductDefinition {
                ProductId = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_1_PT_100,
                MetaData = new ProductMetaData {
                    ShowSuccessPopup = true,
                    ProductIcon = "HC_Package_1",
                    Bonus = 100,
                },
                Payout = new ProductPayout {
                    Item = new ProductItem {
                        ItemType = ItemTypeEnum.CURRENCY,
                        ItemId = 101,
                        Amount = 160,
                    },
                },
                Price = new ProductPrice {
                    RealMoneyPackage = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_1_PT_100,
                },
            });

            // 500 doubled to 1000; editing a base amount leaves its variant unchanged, so each
            // must be edited on its own.
            productService.AddProductDefinition (new ProductDefinition {
                ProductId = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_2_PT_100,
                MetaData = new ProductMetaData {
                    ShowSuccessPopup = true,
                    ProductIcon = "HC_Package_2",
                    Bonus = 100,
                },
                Payout = new ProductPayout {
                    Item = new ProductItem {
                        ItemType = ItemTypeEnum.CURRENCY,
                        ItemId = 101,
                        Amount = 1000,
                    },
                },
                Price = new ProductPrice {
                    RealMoneyPackage = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_2_PT_100,
                },
            });

            // 1200 doubled to 2400.
            productService.AddProductDefinition (new ProductDefinition {
                ProductId = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_3_PT_100,
                MetaData = new ProductMetaData {
                    ShowSuccessPopup = true,
                    ProductIcon = "HC_Package_3",
                    Bonus = 100,
                },
                Payout = new ProductPayout {
                    Item = new ProductItem {
                        ItemType = ItemTypeEnum.CURRENCY,
                        ItemId = 101,
                        Amount = 2400,
                    },
                },
                Price = new ProductPrice {
                    RealMoneyPackage = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_3_PT_100,
                },
            });

            // 2500 doubled to 5000.
            productService.AddProductDefinition (new ProductDefinition {
                ProductId = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_4_PT_100,
                MetaData = new ProductMetaData {
                    ShowSuccessPopup = true,
                    ProductIcon = "HC_Package_4",
                    Bonus = 100,
                },
                Payout = new ProductPayout {
                    Item = new ProductItem {
                        ItemType = ItemTypeEnum.CURRENCY,
                        ItemId = 101,
                        Amount = 5000,
                    },
                },
                Price = new ProductPrice {
                    RealMoneyPackage = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_4_PT_100,
                },
            });

            // 6500 doubled to 13000.
            productService.AddProductDefinition (new ProductDefinition {
                ProductId = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_5_PT_100,
                MetaData = new ProductMetaData {
                    ShowSuccessPopup = true,
                    ProductIcon = "HC_Package_5",
                    Bonus = 100,
                },
                Payout = new ProductPayout {
                    Item = new ProductItem {
                        ItemType = ItemTypeEnum.CURRENCY,
                        ItemId = 101,
                        Amount = 13000,
                    },
                },
                Price = new ProductPrice {
                    RealMoneyPackage = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_5_PT_100,
                },
            });

            // 14000 doubled to 28000, the last of the twelve currency packs later listed for
            // payment.
            productService.AddProductDefinition (new ProductDefinition {
                ProductId = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_6_PT_100,
                MetaData = new ProductMetaData {
                    ShowSuccessPopup = true,
                    ProductIcon = "HC_Package_6",
                    Bonus = 100,
                },
                Payout = new ProductPayout {
                    Item = new ProductItem {
                        ItemType = ItemTypeEnum.CURRENCY,
                        ItemId = 101,
                        Amount = 28000,
                    },
                },
                Price = new ProductPrice {
                    RealMoneyPackage = ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_6_PT_100,
                },
            });

			//RealMoney LimitedOffers
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.REAL_MONEY_PACKAGE_LIMITEDOFFER_1,
				MetaData = new ProductMetaData {
					ProductIcon = "EventIcon_StarterPack",
				},
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.GACHA_BOX,
						ItemId = 9008,
						Amount = 1,
					},
				},
				Price = new ProductPrice {
					RealMoneyPackage = ProductIds.REAL_MONEY_PACKAGE_LIMITEDOFFER_1,
				},
			});

			// The limited offers, starting with the block above this one, each pay out a single
			// GACHA_BOX, ids 9008 to 9011. Unlike the currency packs, they set no
			// ShowSuccessPopup, and their icons use an EventIcon_ prefix.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.REAL_MONEY_PACKAGE_LIMITEDOFFER_2,
				MetaData = new ProductMetaData {
					ProductIcon = "EventIcon_BaitSuperPack",
				},
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.GACHA_BOX,
						ItemId = 9009,
						Amount = 1,
					},
				},
				Price = new ProductPrice {
					RealMoneyPackage = ProductIds.REAL_MONEY_PACKAGE_LIMITEDOFFER_2,
				},
			});

			// Gacha box ids in this file, 9000 to 9011, are each used by exactly one product; this
			// offer takes 9010.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.REAL_MONEY_PACKAGE_LIMITEDOFFER_3,
				MetaData = new ProductMetaData {
					ProductIcon = "EventIcon_EquipmentSuperPack",
				},
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.GACHA_BOX,
						ItemId = 9010,
						Amount = 1,
					},
				},
				Price = new ProductPrice {
					RealMoneyPackage = ProductIds.REAL_MONEY_PACKAGE_LIMITEDOFFER_3,
				},
			});

			// Last real-money definition; all four offers are appended to RealMoneyPackageList
			// after the currency packs.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.REAL_MONEY_PACKAGE_LIMITEDOFFER_4,
				MetaData = new ProductMetaData {
					ProductIcon = "EventIcon_EquipmentCrazyOffer",
				},
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.GACHA_BOX,
						ItemId = 9011,
						Amount = 1,
					},
				},
				Price = new ProductPrice {
					RealMoneyPackage = ProductIds.REAL_MONEY_PACKAGE_LIMITEDOFFER_4,
				},
			});

			//LOCAL TIMER BOXES
            productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_TIMER_BOX_SMALL,
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.GACHA_BOX,
						ItemId = 9006,
						Amount = 1,
					},
				},
				Price = new ProductPrice {
					Time = 14400,
					Video = "openFreeBoxVideo",
				},
			});

			// The small box above is priced with Time 14400 plus a Video name. This big box uses
			// Time 86400 alone, six times the small value and with no video. Only the small box is
			// therefore added to VideoPackageList in InitProductLists.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_TIMER_BOX_BIG,
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.GACHA_BOX,
						ItemId = 9007,
						Amount = 1,
					},
				},
				Price = new ProductPrice {
					Time = 86400,
				},
			});

			//LOCAL VIDEO PACKAGES
            productService.AddProductDefinition (new ProductDefinition {
                ProductId = ProductIds.LOCAL_PACKACGE_VIDEO_HC,
                MetaData = new ProductMetaData {
                    ShowSuccessPopup = true,
                },
                Payout = new ProductPayout {
                    Item = new ProductItem {
                        ItemType = ItemTypeEnum.CURRENCY,
                        ItemId = 101,
                        Amount = 2,
                    },
                },
                Price = new ProductPrice {
                    Video = "hcRewardVideo",
                },
            });

            // Video products, starting with the one above (2 units of item 101 for hcRewardVideo),
            // are priced with a named video instead of currency or a store id. This one pays 1
            // unit of item 102.
            productService.AddProductDefinition (new ProductDefinition {
                ProductId = ProductIds.LOCAL_PACKACGE_VIDEO_ENERGY,
                MetaData = new ProductMetaData {
                    ShowSuccessPopup = true,
                },
                Payout = new ProductPayout {
                    Item = new ProductItem {
                        ItemType = ItemTypeEnum.CURRENCY,
                        ItemId = 102,
                        Amount = 1,
                    },
                },
                Price = new ProductPrice {
                    Video = "energyRewardVideo",
                },
            });

			// Payout is created but given no Item, and there is no MetaData, so this definition
			// carries no fixed reward amount.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKACGE_VIDEO_DOUBLE_LEVEL_REWARD,
				Payout = new ProductPayout {
				},
				Price = new ProductPrice {
					Video = "doubleFishRewardVideo",
				},
			});
			
			// Also has an empty payout, yet sets ShowSuccessPopup.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKACGE_VIDEO_BOTTLE,
				MetaData = new ProductMetaData {
					ShowSuccessPopup = true,
				},
				Payout = new ProductPayout {
				},
				Price = new ProductPrice {
                    Video = "bottleVideo",
				},
			});

			//LOCAL IN APP HC PACKAGES
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKACGE_HC_RETRY_CATCH,
				Payout = new ProductPayout {
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, BalancingValues.RETRY_CATCH_COST_HC}},
				},
			});

			// The retry product above takes its HC cost from BalancingValues and has an empty
			// payout; every other HC price in this file is a literal. This refill sets Refill =
			// true on item 102, leaves Amount unset and costs 90 HC.
			productService.AddProductDefinition (new ProductDefinition {
                ProductId = ProductIds.LOCAL_PACKAGE_ENERGY_REFILL,
                MetaData = new ProductMetaData {
                    ShowSuccessPopup = true,
                },
                Payout = new ProductPayout {
                    Item = new ProductItem {
                        ItemType = ItemTypeEnum.CURRENCY,
                        ItemId = 102,
                        Refill = true,
                    },
                },
                Price = new ProductPrice {
                    Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 90}},
                },
            });

            // Item 100 packs bought with HC: 1000 for 110, 10000 for 900, 100000 for 5900. That
            // works out to about 9.1, 11.1 and 16.9 units per HC, so larger packs give more per
            // HC.
            productService.AddProductDefinition (new ProductDefinition {
                ProductId = ProductIds.LOCAL_PACKAGE_SC_1,
                MetaData = new ProductMetaData {
                    ShowSuccessPopup = true,
                    ProductIcon = "SC_Package_1",
                },
                Payout = new ProductPayout {
                    Item = new ProductItem {
                        ItemType = ItemTypeEnum.CURRENCY,
						ItemId = 100,
                        Amount = 1000,
                    }
                },
                Price = new ProductPrice {
                    Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 110}},
                },
            });

            // Ten times pack 1's amount for a little over eight times its price.
            productService.AddProductDefinition (new ProductDefinition {
                ProductId = ProductIds.LOCAL_PACKAGE_SC_2,
                MetaData = new ProductMetaData {
                    ShowSuccessPopup = true,
                    ProductIcon = "SC_Package_2",
                },
                Payout = new ProductPayout {
                    Item = new ProductItem {
                        ItemType = ItemTypeEnum.CURRENCY,
						ItemId = 100,
                        Amount = 10000,
                    }
                },
                Price = new ProductPrice {
                    Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 900}},
                },
            });

            // Ten times pack 2's amount for about 6.6 times its price.
            productService.AddProductDefinition (new ProductDefinition {
                ProductId = ProductIds.LOCAL_PACKAGE_SC_3,
                MetaData = new ProductMetaData {
                    ShowSuccessPopup = true,
                    ProductIcon = "SC_Package_3",
                },
                Payout = new ProductPayout {
                    Item = new ProductItem {
                        ItemType = ItemTypeEnum.CURRENCY,
						ItemId = 100,
                        Amount = 100000,
                    }
                },
                Price = new ProductPrice {
                    Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 5900}},
                },
            });

			// Tackle boxes each pay one GACHA_BOX for HC. Equipment boxes 9000 to 9002 cost 210,
			// 410 and 1490; consumable boxes 9003 to 9005 cost 140, 380 and 900.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_TACKLE_BOX_EQUIPMENT_SMALL,
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.GACHA_BOX,
						ItemId = 9000,
						Amount = 1,
					},
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 210}},
				},
			});

			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_TACKLE_BOX_EQUIPMENT_MEDIUM,
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.GACHA_BOX,
						ItemId = 9001,
						Amount = 1,
					},
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 410}},
				},
			});

			// The big equipment box costs about 3.6 times the medium one.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_TACKLE_BOX_EQUIPMENT_BIG,
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.GACHA_BOX,
						ItemId = 9002,
						Amount = 1,
					},
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 1490}},
				},
			});

			// At each size, the consumable box is cheaper than the matching equipment box.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_TACKLE_BOX_CONSUMABLES_SMALL,
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.GACHA_BOX,
						ItemId = 9003,
						Amount = 1,
					},
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 140}},
				},
			});

			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_TACKLE_BOX_CONSUMABLES_MEDIUM,
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.GACHA_BOX,
						ItemId = 9004,
						Amount = 1,
					},
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 380}},
				},
			});

			// 900 HC, the same price as the middle item 100 pack.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_TACKLE_BOX_CONSUMABLES_BIG,
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.GACHA_BOX,
						ItemId = 9005,
						Amount = 1,
					},
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 900}},
				},
			});

			// Boosters are registered last, still inside the definitions step, so they exist
			// before Execute builds the lists.
			InitBoosterProducts ();
        }

		/// <summary>
		/// Registers four tiers for each booster: SONAR, DYNAMITE, SUPERPULL and SLOWMO, with
		/// ItemId 0, 1, 2 and 3. Each tier id is the base id plus a suffix from .1 to .4, so any
		/// lookup must build the same concatenated string. Tiers give 1, 3, 9 and 18 boosters.
		/// Discount is a literal written next to the price and is not computed from it.
		/// </summary>
		private void InitBoosterProducts()
		{
			// Tier 1 sets the single price, 19 HC, that later discounts compare against; Discount
			// 0 marks it as the baseline.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_BOOSTER_DYNAMITE + ".1", 
				MetaData = new ProductMetaData {
					Discount = 0,
				},
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.BOOSTER,
						ItemId = 1,
						Amount = 1,
					}
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 19}},
				},
			});

			// Three singles would cost 57; paying 39 saves 18, about 32 percent, while the stored
			// Discount is 30.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_BOOSTER_DYNAMITE + ".2", 
				MetaData = new ProductMetaData {
					Discount = 30,
				},
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.BOOSTER,
						ItemId = 1,
						Amount = 3,
					}
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 39}},
				},
			});

			// Nine singles would cost 171; paying 99 saves 72, about 42 percent, the stored value.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_BOOSTER_DYNAMITE + ".3", 
				MetaData = new ProductMetaData {
					Discount = 42,
				},
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.BOOSTER,
						ItemId = 1,
						Amount = 9,
					}
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 99}},
				},
			});

			// Eighteen singles would cost 342; paying 179 saves 163, about 48 percent.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_BOOSTER_DYNAMITE + ".4", 
				MetaData = new ProductMetaData {
					Discount = 48,
				},
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.BOOSTER,
						ItemId = 1,
						Amount = 18,
					}
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 179}},
				},
			});

			// Sonar is ItemId 0 and the cheapest booster at 9 HC for one.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_BOOSTER_SONAR + ".1", 
				MetaData = new ProductMetaData {
					Discount = 0,
				},
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.BOOSTER,
						ItemId = 0,
						Amount = 1,
					}
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 9}},
				},
			});

			// 19 against 27 for three singles, about 30 percent off.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_BOOSTER_SONAR + ".2", 
				MetaData = new ProductMetaData {
					Discount = 30,
				},
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.BOOSTER,
						ItemId = 0,
						Amount = 3,
					}
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 19}},
				},
			});

			// 49 against 81, about 40 percent.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_BOOSTER_SONAR + ".3", 
				MetaData = new ProductMetaData {
					Discount = 40,
				},
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.BOOSTER,
						ItemId = 0,
						Amount = 9,
					}
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 49}},
				},
			});

			// 89 against 162, about 45 percent; sonar discounts run slightly below those of the
			// 19-HC boosters at the same tier.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_BOOSTER_SONAR + ".4", 
				MetaData = new ProductMetaData {
					Discount = 45,
				},
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.BOOSTER,
						ItemId = 0,
						Amount = 18,
					}
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 89}},
				},
			});

			// Superpull, ItemId 2, copies dynamite's prices and discounts tier for tier.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_BOOSTER_SUPERPULL + ".1", 
				MetaData = new ProductMetaData {
					Discount = 0,
				},
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.BOOSTER,
						ItemId = 2,
						Amount = 1,
					}
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 19}},
				},
			});

			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_BOOSTER_SUPERPULL + ".2", 
				MetaData = new ProductMetaData {
					Discount = 30,
				},
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.BOOSTER,
						ItemId = 2,
						Amount = 3,
					}
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 39}},
				},
			});

			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_BOOSTER_SUPERPULL + ".3", 
				MetaData = new ProductMetaData {
					Discount = 42,
				},
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.BOOSTER,
						ItemId = 2,
						Amount = 9,
					}
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 99}},
				},
			});

			// 18 for 179, as in dynamite tier 4.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_BOOSTER_SUPERPULL + ".4", 
				MetaData = new ProductMetaData {
					Discount = 48,
				},
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.BOOSTER,
						ItemId = 2,
						Amount = 18,
					}
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 179}},
				},
			});

			// Slowmo, ItemId 3, uses the same 19, 39, 99, 179 price ladder.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_BOOSTER_SLOWMO + ".1", 
				MetaData = new ProductMetaData {
					Discount = 0,
				},
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.BOOSTER,
						ItemId = 3,
						Amount = 1,
					}
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 19}},
				},
			});

			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_BOOSTER_SLOWMO + ".2", 
				MetaData = new ProductMetaData {
					Discount = 30,
				},
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.BOOSTER,
						ItemId = 3,
						Amount = 3,
					}
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 39}},
				},
			});

			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_BOOSTER_SLOWMO + ".3", 
				MetaData = new ProductMetaData {
					Discount = 42,
				},
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.BOOSTER,
						ItemId = 3,
						Amount = 9,
					}
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 99}},
				},
			});

			// Last booster tier; a new booster type would need four more blocks with its own base
			// id and ItemId.
			productService.AddProductDefinition (new ProductDefinition {
				ProductId = ProductIds.LOCAL_PACKAGE_BOOSTER_SLOWMO + ".4", 
				MetaData = new ProductMetaData {
					Discount = 48,
				},
				Payout = new ProductPayout {
					Item = new ProductItem {
						ItemType = ItemTypeEnum.BOOSTER,
						ItemId = 3,
						Amount = 18,
					}
				},
				Price = new ProductPrice {
					Currency = new Dictionary<CurrencyType, int>{{CurrencyType.HC, 179}},
				},
			});
		}

        /// <summary>
        /// Appends ids, not definitions, to the two lists on productService; every id added here
        /// was defined earlier in the same run.
        /// </summary>
        private void InitProductLists()
        {
            // The twelve currency packs, base then bonus, followed by the four limited offers,
            // make sixteen ids, each with a Price.RealMoneyPackage set.
            productService.RealMoneyPackageList.Add (ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_1);
            productService.RealMoneyPackageList.Add (ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_2);
            productService.RealMoneyPackageList.Add (ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_3);
            productService.RealMoneyPackageList.Add (ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_4);
            productService.RealMoneyPackageList.Add (ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_5);
            productService.RealMoneyPackageList.Add (ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_6);
            productService.RealMoneyPackageList.Add (ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_1_PT_100);
            productService.RealMoneyPackageList.Add (ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_2_PT_100);
            productService.RealMoneyPackageList.Add (ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_3_PT_100);
            productService.RealMoneyPackageList.Add (ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_4_PT_100);
            productService.RealMoneyPackageList.Add (ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_5_PT_100);
            productService.RealMoneyPackageList.Add (ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_6_PT_100);
			// Limited offers go in after the currency packs.
			productService.RealMoneyPackageList.Add (ProductIds.REAL_MONEY_PACKAGE_LIMITEDOFFER_1);
			productService.RealMoneyPackageList.Add (ProductIds.REAL_MONEY_PACKAGE_LIMITEDOFFER_2);
			productService.RealMoneyPackageList.Add (ProductIds.REAL_MONEY_PACKAGE_LIMITEDOFFER_3);
			productService.RealMoneyPackageList.Add (ProductIds.REAL_MONEY_PACKAGE_LIMITEDOFFER_4);

            // Each of these five ids has a Video price; the big timer box and all HC-priced
            // products are left out.
            productService.VideoPackageList.Add (ProductIds.LOCAL_PACKACGE_VIDEO_HC);
            productService.VideoPackageList.Add (ProductIds.LOCAL_PACKACGE_VIDEO_ENERGY);
			productService.VideoPackageList.Add (ProductIds.LOCAL_PACKACGE_VIDEO_DOUBLE_LEVEL_REWARD);
			productService.VideoPackageList.Add (ProductIds.LOCAL_PACKACGE_VIDEO_BOTTLE);
            // The small timer box sits with the video products because it is the one timed product
            // that also names a video.
            productService.VideoPackageList.Add (ProductIds.LOCAL_PACKAGE_TIMER_BOX_SMALL);
        }

        #endregion
    }
}
