using UnityEngine;

public class treeRepeater : MonoBehaviour {
    public treeManager treeMgr;
    public GameObject bottomOutside;

	// Use this for initialization
	void Start () {
        treeMgr = FindObjectOfType<treeManager>();
        bottomOutside = GameObject.Find("BottomOutside");
	}
	
	// Update is called once per frame
    float _totalTime;
    void Update () {
        _totalTime += Time.deltaTime;
        // 항시 체크할 필요가 없을 경우 리턴
        if(_totalTime < 0.5)
        {
            return;
        }
        // 시간 체크 초기화
        _totalTime = 0f;
        // A tree below BottomOutside jumps 5.6 units above the current last tree and becomes the
        // last, so the trees cycle; last at y 10 puts this one at 15.6. Checked every 0.5 s, so it
        // can sit below the marker that long.
        if (transform.position.y < bottomOutside.transform.position.y) {
            Vector3 newPos = treeMgr.lastTreeObj.transform.position;
            newPos += Vector3.up * 5.6f;
            transform.position = newPos;
            treeMgr.lastTreeObj = this.gameObject;
        }
	}
}
