// Part of the Entitas library's replacement, written from the game's callers: the Entitas Matcher, TriggerOnEvent and IMatcherExtension (component-index queries).
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Entitas {

    /// <summary>
    /// An all-of / any-of / none-of query over component indices. Matchers with the same index
    /// sets are equal and hash alike, so a pool keeps one group per distinct query.
    /// </summary>
    public class Matcher : IAllOfMatcher, IAnyOfMatcher, INoneOfMatcher {

        public int[] indices {
            get {
                if (_indices == null) {
                    _indices = merge(_allOfIndices, _anyOfIndices, _noneOfIndices);
                }
                return _indices;
            }
        }

        public int[] allOfIndices { get { return _allOfIndices; } }
        public int[] anyOfIndices { get { return _anyOfIndices; } }
        public int[] noneOfIndices { get { return _noneOfIndices; } }

        /// <summary>Used only to print the matcher.</summary>
        public string[] componentNames { get; set; }

        int[] _indices;
        int[] _allOfIndices;
        int[] _anyOfIndices;
        int[] _noneOfIndices;

        Matcher() {
        }

        public static IAllOfMatcher AllOf(params int[] indices) {
            var matcher = new Matcher();
            matcher._allOfIndices = merge(indices);
            return matcher;
        }

        public static IAllOfMatcher AllOf(params IMatcher[] matchers) {
            var matcher = (Matcher)AllOf(mergeIndices(matchers));
            matcher.componentNames = namesOf(matchers);
            return matcher;
        }

        public static IAnyOfMatcher AnyOf(params int[] indices) {
            var matcher = new Matcher();
            matcher._anyOfIndices = merge(indices);
            return matcher;
        }

        public static IAnyOfMatcher AnyOf(params IMatcher[] matchers) {
            var matcher = (Matcher)AnyOf(mergeIndices(matchers));
            matcher.componentNames = namesOf(matchers);
            return matcher;
        }

        IAnyOfMatcher IAllOfMatcher.AnyOf(params int[] indices) {
            _anyOfIndices = merge(indices);
            _indices = null;
            return this;
        }

        IAnyOfMatcher IAllOfMatcher.AnyOf(params IMatcher[] matchers) {
            if (componentNames == null) {
                componentNames = namesOf(matchers);
            }
            return ((IAllOfMatcher)this).AnyOf(mergeIndices(matchers));
        }

        public INoneOfMatcher NoneOf(params int[] indices) {
            _noneOfIndices = merge(indices);
            _indices = null;
            return this;
        }

        public INoneOfMatcher NoneOf(params IMatcher[] matchers) {
            if (componentNames == null) {
                componentNames = namesOf(matchers);
            }
            return NoneOf(mergeIndices(matchers));
        }

        public bool Matches(Entity entity) {
            return (_allOfIndices == null || entity.HasComponents(_allOfIndices))
                && (_anyOfIndices == null || entity.HasAnyComponent(_anyOfIndices))
                && (_noneOfIndices == null || !entity.HasAnyComponent(_noneOfIndices));
        }

        public override bool Equals(object obj) {
            var other = obj as Matcher;
            return other != null
                && same(_allOfIndices, other._allOfIndices)
                && same(_anyOfIndices, other._anyOfIndices)
                && same(_noneOfIndices, other._noneOfIndices);
        }

        public override int GetHashCode() {
            return hash(_allOfIndices, 1) ^ hash(_anyOfIndices, 2) ^ hash(_noneOfIndices, 3);
        }

        public override string ToString() {
            var sb = new StringBuilder();
            append(sb, "AllOf", _allOfIndices);
            append(sb, "AnyOf", _anyOfIndices);
            append(sb, "NoneOf", _noneOfIndices);
            return sb.ToString();
        }

        void append(StringBuilder sb, string prefix, int[] indexArray) {
            if (indexArray == null) {
                return;
            }
            if (sb.Length > 0) {
                sb.Append(".");
            }
            var names = indexArray.Select(i => componentNames != null && i < componentNames.Length ? componentNames[i] : i.ToString());
            sb.Append(prefix).Append("(").Append(string.Join(", ", names)).Append(")");
        }

        static int[] mergeIndices(IMatcher[] matchers) {
            // Every index of every given matcher is merged here, so compound matchers are accepted
            // in this stub, while Entitas's Matcher throws a MatcherException for any matcher that
            // does not have exactly one index.
            return matchers.SelectMany(m => m.indices).ToArray();
        }

        static string[] namesOf(IMatcher[] matchers) {
            foreach (var m in matchers) {
                var matcher = m as Matcher;
                if (matcher != null && matcher.componentNames != null) {
                    return matcher.componentNames;
                }
            }
            return null;
        }

        static int[] merge(params int[][] indexArrays) {
            var set = new SortedSet<int>();
            foreach (var indexArray in indexArrays) {
                if (indexArray != null) {
                    set.UnionWith(indexArray);
                }
            }
            return set.ToArray();
        }

        static bool same(int[] a, int[] b) {
            if (a == null || b == null) {
                return a == b;
            }
            return a.SequenceEqual(b);
        }

        static int hash(int[] indexArray, int salt) {
            if (indexArray == null) {
                return 0;
            }
            var h = salt;
            foreach (var i in indexArray) {
                h = h * 31 + i;
            }
            return h * (salt * 7919);
        }
    }

    public struct TriggerOnEvent {
        public IMatcher trigger;
        public GroupEventType eventType;

        public TriggerOnEvent(IMatcher trigger, GroupEventType eventType) {
            this.trigger = trigger;
            this.eventType = eventType;
        }
    }

    public static class IMatcherExtension {

        public static TriggerOnEvent OnEntityAdded(this IMatcher matcher) {
            return new TriggerOnEvent(matcher, GroupEventType.OnEntityAdded);
        }

        public static TriggerOnEvent OnEntityRemoved(this IMatcher matcher) {
            return new TriggerOnEvent(matcher, GroupEventType.OnEntityRemoved);
        }
    }
}
