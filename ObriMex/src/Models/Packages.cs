/*
 * Holds an ordered list of Package items as a storable entity usable wherever an IList<Package> is
 * expected. Every list member forwards to one private List created in the constructors, so
 * indexing, duplicates and out-of-range errors follow List<T> behaviour.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class Packages : EntityBase, IList<Package>
    {
        private readonly IList<Package> options;
        public Packages()
        {
            options = new List<Package>();
        }

        /// <summary>
        /// A null sequence gives an empty collection; otherwise elements are appended in order. The
        /// parameter shares the field's name, so this. selects the field.
        /// </summary>
        public Packages(IEnumerable<Package> options)
        {
            this.options = new List<Package>();
            if (options != null)
            {
                options.ForEach(opt => this.options.Add(opt));
            }
        }

        public int Count => options.Count;

        /// <summary>
        /// Reports the inner List's flag, which is false, so callers may add and remove items.
        /// </summary>
        public bool IsReadOnly => options.IsReadOnly;

        public Package this[int index]
        {
            get
            {
                return options[index];
            }
            set
            {
                options[index] = value;
            }
        }

        public int IndexOf(Package item)
        {
            return options.IndexOf(item);
        }

        public void Insert(int index, Package item)
        {
            options.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            options.RemoveAt(index);
        }

        public void Add(Package item)
        {
            options.Add(item);
        }

        public void Clear()
        {
            options.Clear();
        }

        public bool Contains(Package item)
        {
            return options.Contains(item);
        }

        public void CopyTo(Package[] array, int arrayIndex)
        {
            options.CopyTo(array, arrayIndex);
        }

        public bool Remove(Package item)
        {
            return options.Remove(item);
        }

        public IEnumerator<Package> GetEnumerator()
        {
            return options.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return options.GetEnumerator();
        }
    }
}
