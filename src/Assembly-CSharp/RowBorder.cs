using UnityEngine;
/// this is deprecated
public class RowBorder : MonoBehaviour {
	
}
