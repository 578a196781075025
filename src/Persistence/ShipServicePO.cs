/*
 * Serializable save shape for ships: a list of entries, each holding a ship id and its level.
 */
using System;
using System.Collections.Generic;

namespace Briletec.Persistence
{
    [Serializable]
    public class ShipServicePO : PersistentObject
    {
        public List<ShipPO> Ships = new List<ShipPO>();

        public ShipServicePO()
        {

        }
    }

    [Serializable]
    public class ShipPO
    {
        public int Id;
        public int Level;

        public ShipPO()
        {

        }
    }
}
