/// <summary>
/// 临时测试使用
/// </summary>
using UnityEngine;
using UnityEngine.SceneManagement;

public class UpdateResource : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        if (Input.GetKey(KeyCode.W))
        {
            SceneManager.LoadSceneAsync("Main");
        }
    }
}
