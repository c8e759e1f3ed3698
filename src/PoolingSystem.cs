/*
 * Keeps a reusable set of copies of one prefab under a shared parent. The constructor creates
 * initialSize inactive copies up front. Create hands out the first inactive copy after activating
 * it, or instantiates and tracks a new one when every copy is in use. Remove returns an object to
 * the pool so Create can pick it again, while RemoveFromList stops tracking it altogether.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolingSystem
{
    private GameObject original;
    private Transform objectParent;
    private List<GameObject> pooledObjects = new List<GameObject>();
    private string objectName = "ObjectName";

    public PoolingSystem (GameObject obj, int initialSize, string name, Transform parent)
	{
        original = obj;
        objectName = name;
        objectParent = parent;
        GameObject temp = null;
				
        for (int i = 0; i < initialSize; i++)
        {
            temp = UnityEngine.Object.Instantiate(original, Vector3.zero, Quaternion.identity) as GameObject;
            temp.name = name;
            temp.transform.parent = objectParent;
            temp.SetActive(false);
            pooledObjects.Add(temp);
        }
    }

    public void Remove(GameObject obj)
    {
        // Restoring the parent and name undoes changes made while the object was in use.
        // Deactivating it is what marks it free for Create.
        obj.transform.parent = objectParent;
        obj.name = objectName;
        obj.SetActive(false);
    }

    public void RemoveFromList(GameObject obj)
    {
        pooledObjects.Remove(obj);
    }

    public GameObject Create()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            // activeInHierarchy serves as the in-use marker, so a deactivated object is treated as
            // free.
            if (!pooledObjects[i].activeInHierarchy)
            {
                pooledObjects[i].SetActive(true);
                return pooledObjects[i];
            }

        }

        // Reached only when no tracked object is free. A new copy is left active, like a reused
        // one. For example, with initialSize 3 and three copies out, the fourth call grows the
        // pool to 4.
        GameObject temp = UnityEngine.Object.Instantiate(original, Vector3.zero, Quaternion.identity) as GameObject;
        pooledObjects.Add(temp);
        temp.name = objectName;
        temp.transform.parent = objectParent;
        return temp;
    }
}
