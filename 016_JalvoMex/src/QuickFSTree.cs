using System.Collections.Generic;
using JalvoMex.PassiveObservers;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;

/// <summary>
/// Local state comparison tree provider.
/// </summary>
    internal sealed class LocalQuickFSTree : QuickFSTreeBase
{
    /// <summary>
    /// The m_source folder.
    /// </summary>
    private readonly CymeVelLocalPath m_sourceFolder;

    /// <summary>
    /// Local database.
    /// </summary>
    private readonly ISourceConnection m_connection;

    /// <summary>
    /// The m_children.
    /// </summary>
    private IEnumerable<IQuickFSTree> m_children;

    /// <summary>
    /// The m_extra.
    /// </summary>
    private object m_extra;

    #region Constructors and Destructors

    /// <summary>
    /// Initializes a new instance of the <see cref="QuickFSTree"/> class.
    /// </summary>
    /// <param name="localDatabase">
    /// The local database.
    /// </param>
    /// <param name="localFolder">
    /// The local folder.
    /// </param>
    /// <param name="extra">
    /// The extra.
    /// </param>
    public LocalQuickFSTree(ISourceConnection localDatabase, CymeVelLocalPath localFolder, object extra = null)
    {
        this.m_connection = localDatabase;
        this.m_sourceFolder = localFolder;
        this.Extra = extra;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets or sets the extra object that is passed to all the children.
    /// </summary>
    public sealed override object Extra
    {
        get
        {
            return this.m_extra;
        }

        set
        {
            this.m_extra = value;
        }
    } 

    /// <summary>
    /// Gets the element name.
    /// </summary>
    public override string Name
    {
        get
        {
            return this.m_sourceFolder.GetFileName();
        }
    }

    /// <summary>
    /// Gets the child nodes.
    /// </summary>
    public override IEnumerable<IQuickFSTree> Children
    {
        get
        {
            // Children are computed once and then kept, but the stored value is a lazy iterator,
            // so every enumeration queries the connection again.
            return m_children ?? (m_children = GetChildren());
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// The get children.
    /// </summary>
    /// <returns>
    /// The <see cref="IEnumerable"/>.
    /// </returns>
    private IEnumerable<IQuickFSTree> GetChildren()
    {
        // A file node yields no children; the directories come first and then the files, and each
        // child inherits this node's Extra.
        if (m_connection.IsDirectory(m_sourceFolder))
        {
            var directories = this.m_connection.GetDirectories(this.m_sourceFolder);
            foreach (var localContentDir in directories)
            {
                var directory = localContentDir;
                // The children share this connection, so the whole tree reads from one source.
                yield return new LocalQuickFSTree(m_connection, directory.LocalPath, Extra);
            }


            var files = this.m_connection.GetFiles(this.m_sourceFolder);
            foreach (var localContentFile in files)
            {
                var directory = localContentFile;
                yield return new LocalQuickFSTree(m_connection, directory.LocalPath, Extra);
            }
        }
    }


    public override string GetFullPath(string root = null)
    {
        // The root argument is ignored; the path stored in this node is always returned in full.
        return m_sourceFolder.FullPath;
    }

    #endregion
}
