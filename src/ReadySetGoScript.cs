/*
 * Shows a three-step countdown that moves on every Delay seconds. Because _NextTime starts at -1,
 * "Get Ready" shows on the first frame, and the third step loads the play scene.
 */
using UnityEngine;

public class ReadySetGoScript : MonoBehaviour {
	public float Delay;

	private int _Index = 0;

	private float _NextTime;
	
	private TextMesh _Text;
	
	// Use this for initialization
	void Start () {
		_Index = 0;
		_NextTime = -1;
		
		_Text = this.gameObject.GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time > _NextTime) {
			_NextTime = Time.time + Delay;
			
			switch (_Index) {
			case 0: 
				_Text.text = "Get Ready";
				break;
				
			case 1: 
				_Text.text = "Get Set";
				break;
				
			case 2: 
				_Text.text = "GO!";

				Application.LoadLevel("PlayScene");
				break;
			}
			
			// After step 2 the index keeps rising and matches no case, so the text stays "GO!".
			_Index++;
		}		
	}
}
