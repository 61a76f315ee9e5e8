/*
 * Reports which properties of T an update changes in a way its policy rejects. The constructor
 * keeps the current object and gives every public property a policy that defaults to equality.
 * IgnoreProperties drops policies and the Register methods swap in other comparisons, each
 * returning the builder for chaining. Validate reads every remaining property from both objects
 * and returns the extracted names of those whose policy returns false.
 */
using System.Reflection;

namespace Application.Policies
{
    public partial class PropertyChangeRestrictionPolicyBuilder<T> 
        where T : class
    {
        private T current;
        private PropertyNameExtractor nameExtractor;

        private readonly List<PropertyPolicy> _policies;

        public PropertyChangeRestrictionPolicyBuilder(T currentObject, PropertyNameExtractor nameExtractor)
        {
            current = currentObject;
            this.nameExtractor = nameExtractor;
            // Type.GetProperties() with no flags returns public instance and static properties,
            // and each one gets a policy.
            _policies = typeof(T).GetProperties().Select(propertyInfo => new PropertyPolicy(propertyInfo)).ToList();
        }

        public PropertyChangeRestrictionPolicyBuilder<T> IgnoreProperties(params string[] propertyNames)
        {
            _policies.RemoveAll(policy => propertyNames.Contains(policy.Property.Name));
            return this;
        }

        public PropertyChangeRestrictionPolicyBuilder<T> RegisterCollectionProperty<E>(string propertyName)
        {
            // The collection comparer is created on first use and cached per element type E. The
            // property's values must be ICollection<E> or null, or the cast inside it throws
            // during Validate.
            return RegisterSpecializedPolicy(propertyName, CollectionPolicySingleton<E>.policy ?? (CollectionPolicySingleton<E>.policy = new AllowPropertyChangePolicy(AllowPropertyChangePolicies.CollectionEquals<E>)));
        }

        public PropertyChangeRestrictionPolicyBuilder<T> RegisterSpecializedPolicy(string propertyName, AllowPropertyChangePolicy isAllowedPolicy)
        {
            // A name that is unknown, or already removed by IgnoreProperties, matches no policy
            // and is skipped silently.
            var index = _policies.FindIndex(policy => policy.Property.Name == propertyName);
            if (index >= 0)
            {
                _policies[index].IsAllowed = isAllowedPolicy;
            }
            return this;
        }

        public ICollection<string> Validate(T updatedObject)
        {
            var result = new List<string>(_policies.Count);
            foreach (var policy in _policies)
            {
                var isAllowed = policy.IsAllowed(policy.Property.GetValue(current), policy.Property.GetValue(updatedObject));
                if(!isAllowed) result.Add(nameExtractor(policy.Property));
            }
            return result;
        }

        private partial class PropertyPolicy
        {
            public PropertyPolicy(PropertyInfo property)
            {
                Property = property;
                IsAllowed = AllowPropertyChangePolicies.DefaultEquals;
            }

            public PropertyInfo Property 
            { 
                get;
                private set;
            }

            public AllowPropertyChangePolicy IsAllowed
            {
                get;
                set;
            }
        }

        private static class CollectionPolicySingleton<E>
        {
            public static AllowPropertyChangePolicy? policy;
        }
    }
}
