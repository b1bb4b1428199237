/*
 * Marker attribute with no members, applied here to _asked and pathIsComplete.
 */
using UnityEngine;

public class ReadOnlyAttribute : PropertyAttribute
{

}
