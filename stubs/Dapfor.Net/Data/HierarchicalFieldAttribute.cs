// Stand-in for the Dapfor.Net grid library, written for this project (see README, stand-ins):
// the mark of a property that holds child rows.
using System;

namespace Dapfor.Net.Data
{
    /// <summary>Marks a property whose list holds the child objects of a row.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class HierarchicalFieldAttribute : Attribute
    {
    }
}
