using JalraNia.HighLevelLogic;
using selriFen.WPF_Model.TreeModel;

namespace selriFen.WPF_VIEW.Items.Tree
{
    /// <summary>
    /// What the nodes of one file tree share: the model of the roots the user marked, and the
    /// service's user queries facade the nodes read the file system through.
    /// </summary>
    public class TreeContext
    {
        public TreeModel TreeModel { get; set; }

        public IUserQueriesFacade UserQueriesFacade { get; set; }
    }
}
