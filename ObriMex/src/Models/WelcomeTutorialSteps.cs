/*
 * Holds an ordered list of tutorial steps as an EntityBase. Every IList member is passed straight
 * to a private List, so it behaves like a plain list. Being an EntityBase lets it meet the
 * EntityBase constraint of BaseManager's cache methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObriMex.Models
{
    public class WelcomeTutorialSteps : EntityBase, IList<Step>
    {
        private readonly IList<Step> steps;

        public WelcomeTutorialSteps()
        {
            steps = new List<Step>();
        }

        /// <summary>
        /// The given steps are copied into a new list in order, so later changes to the source do
        /// not affect this object. A null source gives an empty list.
        /// </summary>
        public WelcomeTutorialSteps(IEnumerable<Step> stepsList)
        {
            steps = new List<Step>();

            if (stepsList != null)
            {
                stepsList.ForEach(opt => { steps.Add(opt); });
            }
        }

        public Step this[int index] { get => steps[index]; set => steps[index] = value; }
        public int Count => steps.Count;
        /// <summary>
        /// The inner collection is a List, so this reports false and all changes are allowed.
        /// </summary>
        public bool IsReadOnly => steps.IsReadOnly;

        public void Add(Step item)
        {
            steps.Add(item);
        }

        public void Clear()
        {
            steps.Clear();
        }

        public bool Contains(Step item)
        {
            return steps.Contains(item);
        }

        public void CopyTo(Step[] array, int arrayIndex)
        {
            steps.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// The enumerator comes from the inner List, so changing the steps during enumeration
        /// throws as it does for List.
        /// </summary>
        public IEnumerator<Step> GetEnumerator()
        {
            return steps.GetEnumerator();
        }

        public int IndexOf(Step item)
        {
            return steps.IndexOf(item);
        }

        public void Insert(int index, Step item)
        {
            steps.Insert(index, item);
        }

        public bool Remove(Step item)
        {
            return steps.Remove(item);
        }

        public void RemoveAt(int index)
        {
            steps.RemoveAt(index);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return steps.GetEnumerator();
        }
    }
}
