/*
 * The answer IGuiProvider.ShowAnotherProcessUseAPIWindow returns about another process using the
 * API.
 */
namespace JalraNia.HighLevelLogic.GUI
{
	public enum ApplicationTrustLevel
	{
		Deny,
		OnlyNow,
		Permanent,
		Undecided
	}
}
