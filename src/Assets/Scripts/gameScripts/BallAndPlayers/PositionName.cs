//the kind of place a FieldPosition is: an outfield (NORMAL) one, a slip, point, cover, or one set by the user
public enum PositionName
{
	NORMAL,
	SLIP1,
	SLIP2,
	SLIP3,
	POINT,
	COVER,
	CUSTOM
}
