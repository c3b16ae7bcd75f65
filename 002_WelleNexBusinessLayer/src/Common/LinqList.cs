using System.Collections;
using System.Collections.Generic;
namespace WelleNex.BusinessLayer.Common
{
    /// <summary>
    /// Provides the ability to query and manipulate an IEnumerable object
    /// </summary>
    public class LinqList<T> : IEnumerable<T>
    {
        private readonly IEnumerable items;
        /// <summary>
        /// Initializes a new instance of the LinqList class with the specified collection.
        /// </summary>
        /// <param name="items">The collection of items to enumerate</param>
        public LinqList(IEnumerable items)
        {
            this.items = items;
        }
 
        /// <summary>
        /// Returns an enumerator that iterates through the list.
        /// </summary>
        /// <remarks>Required to implement IEnumerable.</remarks>
        /// <returns>An IEnumerator</returns>
        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            foreach (var item in items)
            {
                yield return (T)item;
            }
        }
 
        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<T>)this).GetEnumerator();
        }


    }
}
