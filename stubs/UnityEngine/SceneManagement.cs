// Stand-in for Unity's scene manager namespace (UnityEngine.SceneManagement), which a script names
// in a using directive only; levels load through Application.LoadLevel.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
