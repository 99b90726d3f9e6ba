/*
 * Exposes a Windows Forms TextBox and TreeView, named MessageBox and CacheView.
 */
using System.Windows.Forms;
using RalvoRix.Paths;

namespace JalraNia.HighLevelLogic.GUI
{
	public interface ICFSTester
	{
		TextBox MessageBox { get; }
		TreeView CacheView { get;  }
	}
}
