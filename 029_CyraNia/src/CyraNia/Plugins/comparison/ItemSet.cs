/*
 * Holds a fixed array of items and finds one by kind, giving the first match or null. Equality
 * compares the items pairwise in order, and the hash ignores their order.
 */
using System;

#nullable enable

namespace CyraNia.Plugins.comparison;

internal sealed class ItemSet
{
   private readonly Item[] items;

   internal ItemSet(Item[] items)
   {
      this.items = items;
   }

   /// <summary>
   /// A linear scan, so if two items share a kind, only the earlier one is ever returned.
   /// </summary>
   public Item? FindItem(ItemKind kind)
   {
      for (var index = 0; index != this.items.Length; index++)
      {
         if (this.items[index].GetKind() == kind)
         {
            return this.items[index];
         }
      }

      return null;
   }

   public SpecialItem? FindSpecialItem()
   {
      var item = this.FindItem(ItemKind.Special);
      if (item != null)
      {
         // If an item of the special kind is not a SpecialItem, this cast throws.
         return (SpecialItem)item;
      }

      return null;
   }

   internal Item[] GetItems()
   {
      return this.items;
   }

   public override bool Equals(object obj)
   {
      var other = default(ItemSet);
      if (obj == this)
      {
         return true;
      }

      var candidate = obj as ItemSet;
      other = candidate;
      if (other == null)
      {
         return false;
      }

      // Checking the lengths first keeps the pairwise loop inside both arrays.
      if (other.items.Length != this.items.Length)
      {
         return false;
      }

      for (var index = 0; index != this.items.Length; index++)
      {
         if (!other.items[index].Equals(this.items[index]))
         {
            return false;
         }
      }

      return true;
   }

   public override int GetHashCode()
   {
      var hash = 0;
      var array = this.items;
      foreach (var item in array)
      {
         // XOR makes identical pairs cancel, so two equal items add zero to the hash.
         hash ^= item.GetHashCode();
      }

      return hash;
   }
}
