/*
 * Carries reorderable-list options for a property drawer; the parameterless and header-only
 * constructors enable add, remove and dragging.
 */
using UnityEngine;

namespace Malee
{
    public class ReorderableAttribute : PropertyAttribute
    {
        public bool add;
        public bool remove;
        public bool draggable;
        public string headerNameProperty;

        public ReorderableAttribute() : this(null)
        {
        }

        public ReorderableAttribute(string headerNameProperty) : this(true, true, true, headerNameProperty)
        {
        }

        public ReorderableAttribute(bool add, bool remove, bool draggable, string headerNameProperty = null)
        {
            this.add = add;
            this.remove = remove;
            this.draggable = draggable;
            this.headerNameProperty = headerNameProperty;
        }
    }
}
