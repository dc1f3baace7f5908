/*
 * Matcher contracts: a matcher exposes its component indices and tests an entity, and a compound
 * matcher splits its indices into all-of, any-of and none-of sets. Building runs in the order
 * all-of, then any-of, then none-of, because each step returns only the stages that may follow it.
 */
namespace Entitas {
    public interface IAllOfMatcher : ICompoundMatcher, IMatcher {
        IAnyOfMatcher AnyOf(params int[] indices);
        IAnyOfMatcher AnyOf(params IMatcher[] matchers);

        INoneOfMatcher NoneOf(params int[] indices);
        INoneOfMatcher NoneOf(params IMatcher[] matchers);
    }

    public interface IAnyOfMatcher : ICompoundMatcher, IMatcher {
        INoneOfMatcher NoneOf(params int[] indices);
        INoneOfMatcher NoneOf(params IMatcher[] matchers);
    }

    public interface ICompoundMatcher : IMatcher {
        int[] allOfIndices { get; }
        int[] anyOfIndices { get; }
        int[] noneOfIndices { get; }
    }

    public interface IMatcher {
        int[] indices { get; }

        bool Matches(Entity entity);
    }
}
