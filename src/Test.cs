using System;
using UnityEngine;

public class Test : MonoBehaviour
{
    public GameObject testGameObject;
    public GameObject comb;
    public string lastColliderName;
    // Use this for initialization
    void Start()
    {
        // Reading .mesh gives this renderer its own mesh instance, so rewriting vertices below
        // leaves any shared mesh asset untouched.
        var meshFilter = testGameObject.GetComponent<MeshFilter>();
        var mesh = meshFilter.mesh;
        comb.AddComponent<DragObject>();

        // Unit quad centred on the origin; each uv index matches its vertex index, so corner
        // (0.5,0.5) samples uv (1,1).
        var v3 = new Vector3[4];
        v3[ 0] = new Vector3(0.5f,0.5f,0f);
        v3[1] = new Vector3(-0.5f,-0.5f,0f);
        v3[2] = new Vector3(0.5f,-0.5f,0f);
        v3[3] = new Vector3(-0.5f,0.5f,0f);
        mesh.vertices = v3;
        Vector2[] uvs = new Vector2[4];
        uvs[0] = new Vector2(1,1);
        uvs[1] = new Vector2(0,0);
        uvs[2] = new Vector2(1,0);
        uvs[3] = new Vector2(0,1);
        mesh.uv = uvs;
    }
    
    
    
    protected bool OnDragTouchBegin(DragObject sender)
    {
        return false;
    }
    

    protected bool OnDragTouchMoving(DragObject sender, Vector2 delta)
    {

        
        var pos = WJUtils.FindGameObjectByName(sender.gameObject, "ColliderPos").transform.position;
        // Casts from the comb's ColliderPos child rather than the finger, so the hit is whatever
        // lies under that point of the comb.
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(pos));
        Vector2 inputPoint= new Vector2();
        
        RaycastHit hit;
        
        if (Physics.Raycast(ray, out hit))
        {

            var name = hit.collider.name;
            Debug.Log(name);
            // Only reacts when the ray enters a new Hair collider; staying on the same one across
            // frames is ignored.
            if (name != lastColliderName && name.Contains("Hair"))
            {
                inputPoint = hit.point;
                

            }

            // Updated on every hit, including non-hair ones, so leaving a hair and returning to it
            // counts as a new entry.
            lastColliderName = name;
        }
        
        return false;
        
    }
    
    
    
    
    
}
