//the ways a fielder can get to the ball (FielderAnimation)
public enum FieldingAnimationType
{
	NORMAL_REACH_EARLY_PICK,
	RUNNING_PICK,
	SLIDE_PICK,
	DIVE,
	CATCH_LOW,
	CATCH_CHEST,
	CATCH_HIGH
}
