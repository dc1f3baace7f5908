/*
 * Returns the value of a named localization parameter on request.
 */
namespace I2.Loc
{
	public interface ILocalizationParamsManager
	{
		string GetParameterValue ( string Param );
	}
}
