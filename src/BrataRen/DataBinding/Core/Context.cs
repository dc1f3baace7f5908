/*
 * A scene component that owns a tree of DataNodes rooted at "context." plus its name; values live
 * under dotted paths such as "hero.gold" relative to that root. Reads, writes and listener
 * registration all resolve the path through the root's FindDataNode, which creates missing nodes,
 * so binding to a path before any value is stored is allowed. LoadObjectIntoContext flattens an
 * object's public fields into the tree under lowercased paths and spreads collections over
 * numbered child paths.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace BrataRen.DataBinding.Core
{
    [System.Serializable]
    public class Context : MonoBehaviour
    {
        public string ContextName {
            get {
                return contextName;
            }
        }
        
        /// <summary>
        /// Serialized so it can be set in the Inspector. ContextManager registers the context under
        /// this name, and the root node id is built from it.
        /// </summary>
        [SerializeField]
        string contextName;

        DataNode root;

        public Context()
        {
       
        }

        public void Init()
        {
        }

        public DataNode Root {
            get {
                // The root is built on first access, so contextName must be set by then. A later
                // rename does not change the root id.
                if (root == null)
                {
                    root = new DataNode("context." + contextName, null);
                }

                return root;
            }
        }

        public DataNode GetDataNode(string path)
        {
            return this.Root.FindDataNode(path);
        }

        public virtual void SetValue(string path, object value)
        {
            DataNode node = this.Root.FindDataNode(path);
            if (node == null)
            {
                return;
            }
            node.SetValue(value);
        }

        public virtual T GetValue<T>(string path)
        {
            DataNode node = this.Root.FindDataNode(path);
            if (node == null)
            {
                return default(T);
            }
            return (T) node.GetValue<T>();
        }

        public virtual object GetValue(string path)
        {
            return this.Root.FindDataNode(path).GetValue();
        }

        /// <summary>
        /// Returns the node's current value so the caller can initialise itself without waiting for
        /// a change.
        /// </summary>
        public virtual object RegisterListener(string path, System.Action<object> onValueChanged)
        {
            DataNode node = this.Root.FindDataNode(path);
            if (node == null)
            {
                Debug.LogError("Error: Can't bind listener as data object doesn't exist.");
                return null;
            }
            node.OnValueChanged += onValueChanged;
            return node.GetValue();
        }
        public virtual void DeregisterListener(string path, System.Action<object> onValueChange)
        {
            DataNode node = this.Root.FindDataNode(path);
            if (node == null)
            {
                Debug.LogError("Error: Can't unbind listener as data object doesn't exist.");
            }
            node.OnValueChanged -= onValueChange;
        }

        #region Load Object
        
        /// <summary>
        /// Each element gets its index appended; for example, path "heroes" with two objects loads
        /// fields under "heroes.0" and "heroes.1".
        /// </summary>
        public void LoadObjectsIntoContext(string path, object[] objects)
        {
            for (int i = 0; i < objects.Length; i++)
            {
                LoadObjectIntoContext(path + "." + i, objects[i]);
            }
        }

        public void LoadObjectIntoContext(string path, object data)
        {
            System.Type type = data.GetType();
            // Only public fields are read, and properties are skipped.
            var fields = type.GetFields();
            foreach (var field in fields)
            {
                var obj = field.GetValue(data);

                // Do not load null objects as they cannot be inferred.
                if (obj == null)
                {
                    continue;
                }

                // The whole path is lowercased, e.g. "Hero" plus the field Gold becomes
                // "hero.gold", so bindings must use lowercase paths.
                var objPath = (path + "." + field.Name).ToLower();
                // Strings are IEnumerable of chars, so they are excluded here and stored whole
                // rather than split into characters.
                if (!obj.GetType().IsPrimitive && obj is System.Collections.IEnumerable && !(obj is string))
                {
                    StoreEnumerableInContext(objPath, obj, field);
                }
                else
                {
                    StoreFieldInContext(objPath, obj);
                }
            }
        }

        private void StoreFieldInContext(string path, object data)
        {
            SetValue(path, data);
        }

        /// <summary>
        /// Elements are stored as values at numbered paths without recursing into their fields. For
        /// example, a list {5, 7} at "hero.levels" sets "hero.levels.0" to 5 and "hero.levels.1" to
        /// 7.
        /// </summary>
        private void StoreEnumerableInContext(string path, object data, FieldInfo fieldInfo)
        {
            string basePath = string.Empty;         
            int i = 0;

            var containerData = data as System.Collections.IEnumerable;

            foreach (var container in containerData)
            {
                basePath = path;
                basePath += ("." + i.ToString());
                StoreFieldInContext(basePath, container);
                i++;
            }
        }
        
        #endregion
    }
}
