namespace Application.Policies;

using System.Reflection;

/// <summary>
/// Represents a delegate for extracting the name for a property.
/// </summary>
/// <param name="propertyInfo">The property to extract name from.</param>
/// <returns>The name of the property.</returns>
public delegate string PropertyNameExtractor(PropertyInfo propertyInfo);
