/*
 * Starts fluent setup of the shared Context. BeginContext creates the named context if it is
 * absent, keeping any existing data, and returns a ContextDataBuilder for it.
 */
namespace BrataRen.Framework.Context
{
	public class ContextBuilder
	{
		public ContextBuilder ( )
		{
		}

		public static ContextBuilder Create()
		{
			return new ContextBuilder ();
		}

		public ContextDataBuilder BeginContext(string contextName)
		{
			Context context = Context.GetInstance ();
			context.CreateContext(contextName);
			return new ContextDataBuilder (this, contextName, context);
		}
	}
}
