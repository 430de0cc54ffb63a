using UnityEngine;

//one row of a DynamicTable: the row parts it holds (any of them may be left unset)
public class DynamicRow : MonoBehaviour
{
	public TextRow textRow;
	public ImageRow imageRow;
	public ButtonRow buttonRow;
	public FilterRow filterRow;
}
