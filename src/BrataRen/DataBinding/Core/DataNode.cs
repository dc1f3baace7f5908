/*
 * One node of the context value tree: it holds a value, its child nodes keyed by id, and a change
 * callback. FindDataNode walks a dotted path one segment at a time and creates any missing child
 * along the way. As a result a lookup never comes back empty, and merely reading an unknown path
 * grows the tree. SetValue raises OnValueChanged only when the new value differs from the stored
 * one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace BrataRen.DataBinding.Core
{
    public class DataNode
    {
        [SerializeField]
        private string nodeId;
        public string NodeId {
            get {
                return nodeId;
            }
        }
        private DataNode parent;

        private object value;
        private Type typeInfo;

        /// <summary>
        /// Public multicast delegate. Context adds and removes listeners here, and SetValue invokes
        /// it with the new value.
        /// </summary>
        public Action<object> OnValueChanged;

        List<DataNode> children = new List<DataNode>();
        string pathSeparator = ".";

        public DataNode(string nodeId, DataNode parent)
        {
            this.nodeId = nodeId;
            this.parent = parent;
        }

        public void SetValue(object value)
        {
            // Object.Equals compares boxed values by content, so storing 5 over 5 raises no event.
            // A different list instance with equal contents still raises one.
            if (System.Object.Equals(this.value, value))
            {
                return;
            }
            this.value = value;
            this.typeInfo = this.value != null ? this.value.GetType() : null;
            if (OnValueChanged != null)
            {
                this.OnValueChanged(value);
            }
        }

        public object GetValue()
        {
            return this.value;
        }

        public T GetValue<T>()
        {
            // A value already of type T is returned unconverted. Otherwise null gives default(T)
            // and anything else goes through Convert.ChangeType.
            if (value is T)
            {
                return (T)value;
            }

            try
            {
                if (value == null)
                {
                    return default(T);
                }
                    
                return (T)Convert.ChangeType(value, typeof(T));
            }
            catch (InvalidCastException)
            {
                throw new InvalidCastException(
                    string.Format("Can't cast value '{0}' of node '{1}' to type '{2}'", value, this.nodeId, typeof(T)));
            }
        }

        /// <summary>
        /// Walks the enumerable value in order and returns the item at that position. An index past
        /// the end, or a value that is not enumerable, gives null.
        /// </summary>
        public object GetValue(int index)
        {
            if (value is System.Collections.IEnumerable)
            {
                int i = 0;
                System.Collections.IEnumerable container = value as System.Collections.IEnumerable;
                foreach (object item in container)
                {
                    if (i == index)
                    {
                        return item;
                    }
                    i++;
                }
            }
            return null;
        }

        public DataNode FindDataNode(string path)
        {
            // Splits at the first dot only: "hero.stats.hp" gives id "hero" and suffix "stats.hp",
            // which the child resolves recursively. A trailing dot leaves an empty suffix, so the
            // search ends at that child.
            int n = path.IndexOf(pathSeparator);
            string id = path;
            string suffix = string.Empty;

            if (n >= 0)
            {
                id = path.Substring(0, n);
                suffix = path.Substring(n + 1);
            }

            DataNode firstNode = this.GetChildNode(id);

            if (firstNode == null)
            {
                return null;
            }
            else
            {
                if (string.IsNullOrEmpty(suffix))
                {
                    return firstNode;
                }
                else
                {
                    return firstNode.FindDataNode(suffix);
                }
            }
        }

        /// <summary>
        /// Linear search by id. A missing child is created and added, so this never returns null.
        /// </summary>
        DataNode GetChildNode(string childId)
        {
            DataNode childNode = null;
            for (int i = 0; i < children.Count; i++)
            {
                DataNode child = children[i];
                if (child.NodeId == childId)
                {
                   childNode = child;
                   break;
                }
            }
            if (childNode == null)
            {
                return CreateChild(childId);
            }
            return childNode;

        }
        DataNode CreateChild(string childId)
        {
            DataNode node = new DataNode(childId, this);
            children.Add(node);
            return node;
        }
    }
}
