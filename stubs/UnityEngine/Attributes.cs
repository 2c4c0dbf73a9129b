// Stands in for Unity's script attributes used by the scripts.
using System;

namespace UnityEngine
{
    /// <summary>Editor only: no effect here.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    /// <summary>A private field that Instantiate copies, as Unity serializes it.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
