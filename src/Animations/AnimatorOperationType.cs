//the Animator call that AnimatorExtended reports to its eventHandler
public enum AnimatorOperationType {
	SETBOOL,
	SETFLOAT,
	SETINTEGER,
	SETTRIGGER
}
