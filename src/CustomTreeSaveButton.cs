/*
 * On press, saves the tree of the layout that CustomTreeSelectSizeObject picked, then loads the
 * configured level with a fade.
 */
using Zenject;

public class CustomTreeSaveButton : AbstractButton
{
    public CustomTreeController currentController;

    [Inject]
    readonly LevelChanger levelChanger;

    [UnityEngine.SerializeField]
    private LevelId _levelId;

    protected override void ButtonAction()
    {
        currentController.SaveTree();
        LoadLevel();
    }

    protected virtual void LoadLevel() {
        levelChanger.StartLoadLevel(_levelId, fadeAnimation: true);
    }
}
