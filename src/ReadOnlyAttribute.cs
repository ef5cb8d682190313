/*
 * Empty marker attribute derived from PropertyAttribute, applied to serialized fields.
 */
using UnityEngine;

public class ReadOnlyAttribute : PropertyAttribute
{

}
