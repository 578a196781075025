/*
 * Describes purchasable products: an id, a payout item, a price, and display metadata. ProductItem
 * is the granted unit and converts to and from ProductItemPO for saving.
 */
using System;
using System.Collections.Generic;
using Briletec.Persistence;

namespace Briletec
{
    public class ProductDefinition
    {
        public String ProductId;

        public ProductPayout Payout;

        public ProductPrice Price;

        public ProductMetaData MetaData;
    }

    public class ProductMetaData
    {
        public int Discount;
        public int Bonus;
        public string ProductIcon;
        public bool ShowSuccessPopup;
    }

    public class ProductPayout
    {
        public ProductItem Item;
    }

    public class ProductItem
    {
        public ItemTypeEnum ItemType;
        public int ItemId;
        public int Amount;
        /// <summary>
        /// When true for a currency item, ProductService fills that currency instead of adding
        /// Amount.
        /// </summary>
        public bool Refill;

        public ProductItem()
        {
        }

        /// <summary>
        /// A single item: Amount is 1 and Refill is off.
        /// </summary>
        public ProductItem(ItemTypeEnum itemType, int itemId)
        {
            ItemType = itemType;
            ItemId = itemId;
            Amount = 1;
            Refill = false;
        }

        public ProductItem(ItemTypeEnum itemType, int itemId, int amount, bool refill = false)
        {
            ItemType = itemType;
            ItemId = itemId;
            Amount = amount;
            Refill = refill;
        }

        public ProductItemPO GetPO()
        {
            var po = new ProductItemPO()
            {
                Type = (int) ItemType,
                Id = ItemId,
                Amount = Amount,
                Refill = Refill
            };
            return po;
        }

        /// <summary>
        /// Returns this, so a new item can be created and filled in one expression.
        /// </summary>
        public ProductItem FillFromPO(ProductItemPO po)
        {
            ItemType = (ItemTypeEnum) po.Type;
            ItemId = po.Id;
            Amount = po.Amount;
            Refill = po.Refill;
            return this;
        }
    }

    public class ProductPrice
    {
        /// <summary>
        /// Cost per currency type, as checked by ProductService.CanAfford.
        /// </summary>
        public Dictionary<CurrencyType, int> Currency = new Dictionary<CurrencyType, int>();

        public string RealMoneyPackage;

        public string Video;

        /// <summary>
        /// Above zero, ProductService reports the product unavailable while a timer keyed by its
        /// ProductId exists.
        /// </summary>
        public int Time;
    }
}
