/*
 * Level randomizer run from the editor context menu. Entries removed from missionlist and
 * finallist are the ones kept: number random missions and one final survive, and every object
 * still listed afterward is destroyed at once. The start point copies the pose of one still-listed
 * mission, raised by 2.5 units, before that object is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
public class LevelCreator : MonoBehaviour {

    public List<GameObject> missionlist;
    public List<GameObject> finallist;
    public Transform startpoint;
    public int number=4;//出生路口有几个选择方向
	// Use this for initialization
	void Start () {

 
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    [ContextMenu("CreatLevel")]
    void CreartLevel()
    {
        for (int i = 0; i < number; i++)
        {
            missionlist.RemoveAt(Random.Range(0, missionlist.Count));
        }
        int index = Random.Range(0, missionlist.Count);
        startpoint.position = missionlist[index].transform.position;
        startpoint.rotation = missionlist[index].transform.rotation;
        finallist.RemoveAt(Random.Range(0, finallist.Count));
        startpoint.Translate(0, 2.5f, 0);

        foreach (GameObject o in missionlist)
        {
            DestroyImmediate(o);
        }
        foreach (GameObject o in finallist)
        {
            DestroyImmediate(o);
        }
    }
}
