/*
 * Fills the mushroom detail panel from the static mushroom and isNew, which must be set before the
 * panel is enabled, because OnEnable rebuilds the view each time it is shown. It picks the picture
 * sprite, places the name text with a per-mushroom x offset, writes the name, description and
 * weight, and chooses the new and rarity icons.
 */
using UnityEngine;

public class MushroomDetailScript : MonoBehaviour {
	public static MushRoom mushroom;
	public tk2dSprite image;
	public TextMesh textName;
	public TextMesh textDescription;
	public TextMesh textWeigh;
	public GameObject iconNew;
	public static bool isNew;
	public tk2dSprite iconRare;
	public Transform transTextName;
	
	void Start () {
		// Puts the three text meshes in the Dialog sorting layer at order 4, so they draw above
		// renderers in that layer with a lower order.
		textName.GetComponent<Renderer>().sortingLayerName = "Dialog";
		textName.GetComponent<Renderer>().sortingOrder = 4;
		textDescription.GetComponent<Renderer>().sortingLayerName = "Dialog";
		textDescription.GetComponent<Renderer>().sortingOrder = 4;
		textWeigh.GetComponent<Renderer>().sortingLayerName = "Dialog";
		textWeigh.GetComponent<Renderer>().sortingOrder = 4;
	}
	
	void OnEnable(){
		// Mushroom ids start at 1 and sprite ids at 0, so mushroom 1 shows sprite 0.
		image.GetComponent<tk2dSprite>().spriteId = mushroom.Id - 1;
		SetTransfromTextName(mushroom.Id);
		textName.text = mushroom.Name;
		textDescription.text = mushroom.Description;
		// A weight of 0 or less leaves the weight text empty, while 12 gives "12" with "mg" on the
		// next line.
		if(mushroom.KhoiLuong > 0){
			textWeigh.text = mushroom.KhoiLuong.ToString() + "\nmg";
		}else{
			textWeigh.text = string.Empty;
		}
		
		iconNew.gameObject.SetActive(true);
		iconRare.gameObject.SetActive(true);
		if(iconNew.gameObject != null){
			// isNew alone decides whether the new icon stays visible.
			if(isNew){
				iconNew.gameObject.SetActive(true);
			}else{
				iconNew.gameObject.SetActive(false);
			}
		}
		
		if(iconRare != null){
			SetIconRare(mushroom.Id - 1, iconRare);
		}
	}
	
	/// <summary>
	/// Only the x offset differs from one mushroom to the next, and y stays at 4.15. An id outside
	/// 1 to 30 leaves the name where it was.
	/// </summary>
	void SetTransfromTextName(int idMushRoom){
		switch (idMushRoom) {
		case 1:
			transTextName.localPosition = new Vector3(-0.08f, 4.15f, 0);
			break;
		case 2:
			transTextName.localPosition = new Vector3(-0.08f, 4.15f, 0);
			break;
		case 3:
			transTextName.localPosition = new Vector3(-0.08f, 4.15f, 0);
			break;
		case 4:
			transTextName.localPosition = new Vector3(-0.08f, 4.15f, 0);
			break;
		case 5:
			transTextName.localPosition = new Vector3(-0.1f, 4.15f, 0);
			break;
		case 6:
			transTextName.localPosition = new Vector3(-0.1f, 4.15f, 0);
			break;
		case 7:
			transTextName.localPosition = new Vector3(-0.1f, 4.15f, 0);
			break;
		case 8:
			transTextName.localPosition = new Vector3(-0.07f, 4.15f, 0);
			break;
		case 9:
			transTextName.localPosition = new Vector3(-0.07f, 4.15f, 0);
			break;
		case 10:
			transTextName.localPosition = new Vector3(-0.07f, 4.15f, 0);
			break;
		case 11:
			transTextName.localPosition = new Vector3(-0.08f, 4.15f, 0);
			break;
		case 12:
			transTextName.localPosition = new Vector3(-0.07f, 4.15f, 0);
			break;
		case 13:
			transTextName.localPosition = new Vector3(-0.07f, 4.15f, 0);
			break;
		case 14:
			transTextName.localPosition = new Vector3(-0.07f, 4.15f, 0);
			break;
		case 15:
			transTextName.localPosition = new Vector3(-0.07f, 4.15f, 0);
			break;
		case 16:
			transTextName.localPosition = new Vector3(-0.07f, 4.15f, 0);
			break;
		case 17:
			transTextName.localPosition = new Vector3(-0.07f, 4.15f, 0);
			break;
		case 18:
			transTextName.localPosition = new Vector3(-0.02f, 4.15f, 0);
			break;
		case 19:
			transTextName.localPosition = new Vector3(-0.08f, 4.15f, 0);
			break;
		case 20:
			transTextName.localPosition = new Vector3(-0.07f, 4.15f, 0);
			break;
		case 21:
			transTextName.localPosition = new Vector3(-0.05f, 4.15f, 0);
			break;
		case 22:
			transTextName.localPosition = new Vector3(-0.05f, 4.15f, 0);
			break;
		case 23:
			transTextName.localPosition = new Vector3(-0.1f, 4.15f, 0);
			break;
		case 24:
			transTextName.localPosition = new Vector3(-0.1f, 4.15f, 0);
			break;
		case 25:
			transTextName.localPosition = new Vector3(-0.09f, 4.15f, 0);
			break;
		case 26:
			transTextName.localPosition = new Vector3(-0.09f, 4.15f, 0);
			break;
		case 27:
			transTextName.localPosition = new Vector3(-0.05f, 4.15f, 0);
			break;
		case 28:
			transTextName.localPosition = new Vector3(-0.05f, 4.15f, 0);
			break;
		case 29:
			transTextName.localPosition = new Vector3(-0.09f, 4.15f, 0);
			break;
		case 30:
			transTextName.localPosition = new Vector3(-0.05f, 4.15f, 0);
			break;
		}
	}
	
	void Update () {

	}

	/// <summary>
	/// Takes the zero-based index: 0 to 11 give sprite 30, 12 to 20 give sprite 31, 21 to 25 give
	/// sprite 32, and 26 to 29 give sprite 33, while 30 or more leaves the icon unchanged. Mushroom
	/// 21 has index 20 and so gets sprite 31.
	/// </summary>
	void SetIconRare(int id, tk2dSprite _iconRare){
		if(id <= 11){
			_iconRare.SetSprite(30);
		}else if (id > 11 && id <= 20){
			_iconRare.SetSprite(31);
		}else if (id > 20 && id <= 25){
			_iconRare.SetSprite(32);
		}else if (id > 25 && id < 30){
			_iconRare.SetSprite(33);
		}
	}
}
