using UnityEngine;

public class treeManager : MonoBehaviour
{

    public GameObject trees;
    public GameObject lastTreeObj;

    public double branchInterval;

    //Singleton
    //다중 인스턴스를 생성해도 하나의 객체만 생성되는 pattern을 말함
    //즉, 프로그램을 실행하는 동안 메모리에 딱 한번만 인스턴스를 선언하는 pattern
    private static treeManager _shared = null;

    public treeManager Shared
    {
        get
        {
            return _shared;
        }
    }
    
    /// <summary>
    /// Each instance overwrites _shared and keeps its object across scene loads. Shared is an
    /// instance property.
    /// </summary>
    void Awake()
    {
        _shared = this;
        DontDestroyOnLoad(_shared);
    }
}
