namespace Application.Policies
{
    internal static class AllowPropertyChangePolicies
    {
        /// <summary>
        /// Two nulls count as equal; a null current with a non-null update does not.
        /// </summary>
        public static bool DefaultEquals(object currentObject, object updatedObject)
        {
            if (currentObject is null) return updatedObject is null;
            return currentObject.Equals(updatedObject);
        }

        /// <summary>
        /// Compares collections by how often each element occurs, ignoring order, and treats null as empty.
        /// </summary>
        public static bool CollectionEquals<E>(object currentObject, object updatedObject)
        {
            var currentCollection = (ICollection<E>?)currentObject ?? new List<E>() ;
            var updatedCollection = (ICollection<E>?)updatedObject ?? new List<E>();
            if (currentCollection.Count != updatedCollection.Count) return false;
            foreach (var currentElement in currentCollection)
            {
                // Duplicates are counted, so [a, a, b] and [a, b, b] differ.
                if (currentCollection.Count(e => Equals(e, currentElement)) != updatedCollection.Count(e => Equals(e, currentElement))) return false;
            }
            return true;
        }
    }
}
