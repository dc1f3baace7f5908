// Part of the Entitas library's replacement, written from the game's callers: the Entitas core marker interfaces that src/Entitas/Interfaces.cs and MatcherInterfaces.cs name but do not declare.
namespace Entitas {
    public interface IComponent {
    }

    public interface ISystem {
    }

    public interface INoneOfMatcher : ICompoundMatcher, IMatcher {
    }
}
