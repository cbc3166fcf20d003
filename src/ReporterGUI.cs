using UnityEngine;

#if UNITY_5_3_OR_NEWER
using UnityEngine.SceneManagement;
#endif

public class ReporterGUI : MonoBehaviour
{
    private Reporter reporter;

    public ReporterGUI()
    {
    }

    private void Awake()
    {
        this.reporter = gameObject.GetComponent<Reporter>();
    }
    
    void OnGUI()
    {
		reporter.OnGUIDraw();
	}
}
