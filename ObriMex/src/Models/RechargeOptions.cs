/*
 * Holds an ordered list of RechargeOption items as a storable entity usable as an
 * IList<RechargeOption>, and serves as the base of the prepaid and postpaid lists. Each list
 * member forwards to one private List made in the constructors, so ordering, duplicates and index
 * errors follow List<T>.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class RechargeOptions : EntityBase, IList<RechargeOption>
    {
        private readonly IList<RechargeOption> options;
        public RechargeOptions()
        {
            options = new List<RechargeOption>();
        }

        /// <summary>
        /// A null sequence gives an empty list; otherwise each element is appended in order. this.
        /// picks the field over the same-named parameter.
        /// </summary>
        public RechargeOptions(IEnumerable<RechargeOption> options)
        {
            this.options = new List<RechargeOption>();
            if (options != null)
            {
                options.ForEach(opt => this.options.Add(opt));
            }
        }

        public int Count => options.Count;

        /// <summary>
        /// Forwards the inner List's flag, which is false, so items can be added and removed.
        /// </summary>
        public bool IsReadOnly => options.IsReadOnly;

        public RechargeOption this[int index]
        {
            get
            {
                return options[index];
            }
            set
            {
                // Replaces the item at index; an index outside 0..Count-1 throws, as List<T> does.
                options[index] = value;
            }
        }

        public int IndexOf(RechargeOption item)
        {
            return options.IndexOf(item);
        }

        public void Insert(int index, RechargeOption item)
        {
            options.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            options.RemoveAt(index);
        }

        public void Add(RechargeOption item)
        {
            options.Add(item);
        }

        public void Clear()
        {
            options.Clear();
        }

        public bool Contains(RechargeOption item)
        {
            return options.Contains(item);
        }

        public void CopyTo(RechargeOption[] array, int arrayIndex)
        {
            options.CopyTo(array, arrayIndex);
        }

        public bool Remove(RechargeOption item)
        {
            return options.Remove(item);
        }

        public IEnumerator<RechargeOption> GetEnumerator()
        {
            return options.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return options.GetEnumerator();
        }
    }
}
