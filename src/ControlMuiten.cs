/*
 * Moves its object up and down by 0.2 local units forever. Move starts a 0.5 second linear DOTween
 * toward either the lowered Y or the starting Y, and chains itself through OnComplete.
 */
using UnityEngine;
using DG.Tweening;

public class ControlMuiten : MonoBehaviour
{
    private bool up;
    private Vector3 xuong;
    private Vector3 goc;
	private Transform thisTransfrom;

	void Awake() 
	{
        thisTransfrom = transform;
        goc = thisTransfrom.localPosition;
    }
	
	// Use this for initialization
	void Start() 
	{
        up =false;
        float posY =  thisTransfrom.localPosition.y - 0.2f;

        xuong = new Vector3(thisTransfrom.localPosition.x, posY, 0);
        Move();
	}

    void Move()
    {
        if (up)
            thisTransfrom.DOLocalMoveY(goc.y, 0.5f).SetEase(Ease.Linear).OnComplete(Move);
        else
            thisTransfrom.DOLocalMoveY(xuong.y, 0.5f).SetEase(Ease.Linear).OnComplete(Move);

        // Flipped after the tween starts, so the next call heads the other way.
        up = !up;
    }
	

	// Update is called once per frame
	void Update () 
	{
	
	}
}
