// Stand-ins for the NGUI widgets the scripts use: a label's text, a button's enabled state, a panel.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIPanel : MonoBehaviour { }
