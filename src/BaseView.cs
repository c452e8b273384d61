using UnityEngine;

/// <summary>
/// 所有界面脚本的父类
/// </summary>
public class BaseView : MonoBehaviour {
 
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
