using System.Windows.Forms;
using JalraNia.HighLevelLogic.GUI;

namespace selriFen
{
    /// <summary>
    /// The cached-file-system test window: a message box and a cache tree that the service's
    /// tester writes to. The last one opened is the shared instance.
    /// </summary>
    public class CFSTester : Form
    {
        private readonly TextBox _messageBox = new TextBox { Multiline = true, Dock = DockStyle.Bottom };
        private readonly TreeView _cacheView = new TreeView { Dock = DockStyle.Fill };

        public CFSTester()
        {
            Controls.Add(_cacheView);
            Controls.Add(_messageBox);
            Instance = this;
        }

        public static CFSTester Instance { get; private set; }

        public CFSTesterImpl GetTesterImpl()
        {
            return new CFSTesterImpl(_messageBox, _cacheView);
        }
    }

    /// <summary>
    /// Hands the tester's controls to the service.
    /// </summary>
    public class CFSTesterImpl : ICFSTester
    {
        public CFSTesterImpl(TextBox messageBox, TreeView cacheView)
        {
            MessageBox = messageBox;
            CacheView = cacheView;
        }

        public TextBox MessageBox { get; private set; }

        public TreeView CacheView { get; private set; }
    }
}
