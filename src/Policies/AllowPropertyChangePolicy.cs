/*
 * Policy callback given the old and new property values, which returns whether the change is
 * allowed.
 */
namespace Application.Policies;

public delegate bool AllowPropertyChangePolicy(object currentObject, object updatedObject); 
