/*
 * Holds an ordered list of Banner objects as a storable entity that callers use like any
 * IList<Banner>. Every list member forwards to one private List, so order, duplicates and index
 * errors behave as List<T> does. Both constructors create that list, and SetClickableAll marks
 * every banner it holds as clickable in place.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class Banners : EntityBase, IList<Banner>
    {
        private readonly IList<Banner> banners;
        public Banners()
        {
            banners = new List<Banner>();
        }

        public void SetClickableAll()
        {
            if(banners != null){
                // All is run only for its side effect: each assignment yields true, so the walk
                // never stops early and every banner gets Clickable = true.
                banners.All(i => i.Clickable = true);
            }
        }

        /// <summary>
        /// A null sequence leaves the collection empty; otherwise each element is appended in the
        /// sequence's order.
        /// </summary>
        public Banners(IEnumerable<Banner> bannersList)
        {
            banners = new List<Banner>();
            if (bannersList != null)
            {
                bannersList.ForEach(opt => banners.Add(opt));
            }
        }

        public Banner this[int index]
        {
            get
            {
                return banners[index];
            }
            set
            {
                banners[index] = value;
            }
        }

        public int Count => banners.Count;

        public bool IsReadOnly => banners.IsReadOnly;

        public void Add(Banner item)
        {
            banners.Add(item);
        }

        public void Clear()
        {
            banners.Clear();
        }

        public bool Contains(Banner item)
        {
            return banners.Contains(item);
        }

        public void CopyTo(Banner[] array, int arrayIndex)
        {
            banners.CopyTo(array, arrayIndex);
        }

        public IEnumerator<Banner> GetEnumerator()
        {
            return banners.GetEnumerator();
        }

        public int IndexOf(Banner item)
        {
            return banners.IndexOf(item);
        }

        public void Insert(int index, Banner item)
        {
            banners.Insert(index, item);
        }

        public bool Remove(Banner item)
        {
            return banners.Remove(item);
        }

        public void RemoveAt(int index)
        {
            banners.RemoveAt(index);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return banners.GetEnumerator();
        }
    }
}
