using System;

// Marks a field that a prefab's instances set for themselves.
[AttributeUsage(AttributeTargets.Field)]
public class PreFabOverrideAttribute : Attribute {
}
