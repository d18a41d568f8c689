/*
 * Data usage records and the list that holds them. TestDriveDataItem maps an amount from the Kb
 * key and a year-month period from JSON. TestDriveData is a storable entity that forwards every
 * IList member to one private List, so order, duplicates and index errors follow List<T>.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class TestDriveDataItem
    {
        [JsonProperty("Kb")]
        public Double Data { get; set; }

        [JsonProperty("Mes")]
        public Date Period { get; set; }

        /// <summary>
        /// Year and month pair read from Anio and Mes; no range check is made, so any integers are
        /// accepted.
        /// </summary>
        public class Date
        {
            [JsonProperty("Anio")]
            public int Year { get; set; }
            [JsonProperty("Mes")]
            public int Month { get; set; }
        }
    }

    public class TestDriveData : EntityBase, IList<TestDriveDataItem>
    {
        private readonly IList<TestDriveDataItem> options;
        public TestDriveData()
        {
            options = new List<TestDriveDataItem>();
        }

        /// <summary>
        /// A null sequence leaves the list empty; otherwise elements are appended in order, and
        /// this. selects the field over the same-named parameter.
        /// </summary>
        public TestDriveData(IEnumerable<TestDriveDataItem> options)
        {
            this.options = new List<TestDriveDataItem>();
            if (options != null)
            {
                options.ForEach(opt => this.options.Add(opt));
            }
        }

        public int Count => options.Count;

        /// <summary>
        /// Mirrors the inner List's flag, which is false.
        /// </summary>
        public bool IsReadOnly => options.IsReadOnly;

        public TestDriveDataItem this[int index]
        {
            get
            {
                return options[index];
            }
            set
            {
                // Replaces the record at index; out-of-range indexes throw, as in List<T>.
                options[index] = value;
            }
        }

        public int IndexOf(TestDriveDataItem item)
        {
            return options.IndexOf(item);
        }

        public void Insert(int index, TestDriveDataItem item)
        {
            options.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            options.RemoveAt(index);
        }

        public void Add(TestDriveDataItem item)
        {
            options.Add(item);
        }

        public void Clear()
        {
            options.Clear();
        }

        public bool Contains(TestDriveDataItem item)
        {
            return options.Contains(item);
        }

        public void CopyTo(TestDriveDataItem[] array, int arrayIndex)
        {
            options.CopyTo(array, arrayIndex);
        }

        public bool Remove(TestDriveDataItem item)
        {
            return options.Remove(item);
        }

        public IEnumerator<TestDriveDataItem> GetEnumerator()
        {
            return options.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return options.GetEnumerator();
        }
    }
}
