/// <summary>
/// Lazily created singleton whose first Instance read runs Init, which reads the TestController,
/// ARUIController and CommonUIController singletons. That creates each controller on first use, and
/// CommonUIController registers its resource-update listeners from its constructor. Start is empty.
/// </summary>
public class ModuleController
{
    private static ModuleController _instance;

    private TestController _testController;
    private ARUIController _ARUIController;
    private CommonUIController _CommonUIController;

    public ModuleController()
    {
    }

    public static ModuleController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ModuleController();

                _instance.Init();
            }

            return _instance;
        }
    }

    private void Init()
    {
        _testController =  TestController.Instance;
        _ARUIController = ARUIController.Instance;
        _CommonUIController = CommonUIController.Instance;
    }

    public void Start()
    {  


    }
}
