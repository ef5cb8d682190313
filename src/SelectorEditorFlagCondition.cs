/*
 * Adds no fields or culling and inherits the empty base CullResult.
 */
using UnityEngine;

public class SelectorEditorFlagCondition : SelectorCondition
{
    
}
