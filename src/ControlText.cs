/*
 * Sets a TextMesh renderer's sorting according to which inspector flag is on, and fills in the
 * money or level text from Common. The two tutorial flags are checked on their own. The remaining
 * flags form an else-if chain in which only the first true flag takes effect. Money text is
 * refreshed every frame, while level text is written once in Start.
 */
using UnityEngine;
public class ControlText : MonoBehaviour {

	public bool txtDialogNameRoom;
	public bool txtDialogShowItemRoom;
	public bool txtDialogShowStore;
	public bool txtCountHasItem;
	public bool txtTextMoney;
	public bool txtTextLevel;
    public bool txtTutorial;
    public bool txtDialogTutorial;

	private TextMesh txtLevel;
	private Renderer thisRender;
	private bool setEnable;
	private TextMesh txtMoney;
	void Awake()
	{
        if(txtDialogTutorial)
        {
            thisRender = GetComponent<Renderer>();
            thisRender.sortingOrder = 5;
            thisRender.sortingLayerName = "Dialog";
        }

        if(txtTutorial)
        {
            thisRender = GetComponent<Renderer>();
            // If both tutorial flags are on, this runs second, so the result is order 2 on the
            // "Dialog" layer.
            thisRender.sortingOrder = 2;           
        }

		if(txtDialogNameRoom)
		{
			thisRender = GetComponent<Renderer>();
			thisRender.sortingOrder = 2;
			thisRender.sortingLayerName = "Dialog";
		}else if (txtDialogShowItemRoom) 
		{
			thisRender = GetComponent<Renderer>();
			thisRender.sortingOrder = 1;
			thisRender.sortingLayerName = "Dialog";
		}else if (txtDialogShowStore) 
		{
			thisRender = GetComponent<Renderer>();
			thisRender.sortingOrder = 3;
			thisRender.sortingLayerName = "Dialog";
		}else if(txtCountHasItem)
		{
			thisRender = GetComponent<Renderer>();
			thisRender.sortingOrder = 2;
			thisRender.sortingLayerName = "Component";
		}else if (txtTextLevel) 
		{
			thisRender = GetComponent<Renderer>();
			thisRender.sortingOrder = 11;
			// txtLevel is cached only here, so Start can fill it only when this branch was
			// reached, which means no earlier flag in the chain was on.
			txtLevel = GetComponent<TextMesh>();
		}else if (txtTextMoney) 
		{
			thisRender = GetComponent<Renderer>();
			thisRender.sortingOrder = 11;
			txtMoney = GetComponent<TextMesh>();
			txtMoney.text = Common.money.ToString();
		}

	}

	void Start()
	{
		if (txtTextLevel)
		{
			txtLevel.text = Common.str_level.ToString();
		}
	}
	// Update is called once per frame
	void Update () {

		if(txtTextMoney)
		{
			txtMoney.text = Common.money.ToString();
		}
	}
}
