/// <summary>
/// Deletes a folder's children: InitializeChildren stores the children group, and ExecuteDelete
/// passes it with the caller's session id, so InitializeChildren must run first.
/// </summary>
internal sealed class DeleteFolderAction : ActionBase
{
    private JalraNia.HighLevelLogic.FolderChildrenIdsGroup childrenGroup;
    protected override void InitializeChildren() { childrenGroup = GetChildrenGroup(); }

    protected override void ExecuteDelete() { GetUserActionsFacade().DeleteFromIBard(childrenGroup, new JalraNia.HighLevelLogic.GUI.GuiProviderContext(GetPipeHeaders().Sid)); }
}
