/*
 * Serializable record bundling a type string and item name with an EdgeitemBase instance.
 */
using System;

namespace ZenviNo
{
    [Serializable]
    internal class ItemType
    {
        internal String type;
        internal String itemName;
        internal EdgeitemBase item;
        /// <summary>
        /// Starts true; the constructor never changes it.
        /// </summary>
        internal Boolean enable = true;

        internal ItemType(String type, String itemName, EdgeitemBase item)
        {
            this.type = type;
            this.itemName = itemName;
            this.item = item;
        }
    }
}
