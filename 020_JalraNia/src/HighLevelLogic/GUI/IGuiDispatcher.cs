/*
 * Returns the IGuiProvider to use for a given GuiProviderContext.
 */
namespace JalraNia.HighLevelLogic.GUI
{
	public interface IGuiDispatcher
	{
		IGuiProvider GetGui( GuiProviderContext ctx );
	}
}
