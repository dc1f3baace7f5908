/*
 * Growth modes for a pool: by increments or by doubling.
 */
namespace BrataRen.OptimizedScroll {
	public enum PoolInflationType {
		INCREMENT,
		DOUBLE
	}
}
