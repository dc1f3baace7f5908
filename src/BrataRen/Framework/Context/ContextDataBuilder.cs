/*
 * Applies data writes and removals to one named context in the shared Context, returning itself
 * for chaining. EndContext hands back the parent builder so another context can begin, as in
 * Create().BeginContext("a").PutData("k", 1).EndContext().BeginContext("b").
 */
namespace BrataRen.Framework.Context
{
	public class ContextDataBuilder
	{
		private ContextBuilder contextBuilder;
		private Context context;
		private string contextName;

		public ContextDataBuilder (ContextBuilder contextBuilder, string contextName, Context context)
		{
			this.contextBuilder = contextBuilder;
			this.contextName = contextName;
			this.context = context;
		}

		public ContextDataBuilder PutData(string dataKey, object data, bool updateIfExists=false)
		{
			context.PutData (contextName, dataKey, data, updateIfExists);
			return this;
		}

		public ContextDataBuilder RemoveData(string dataKey)
		{
			context.RemoveData (contextName, dataKey);
			return this;
		}

		public ContextBuilder EndContext()
		{
			return contextBuilder;
		}
	}
}
