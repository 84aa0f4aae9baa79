using UnityEngine;

public enum ValueProgression
{
	Constant,
	Random,
	Eased
}

/// <summary>
/// LOOP is pinned to 0, so an unset field loops forward.
/// </summary>
public enum LOOP_TYPE
{
	LOOP = 0,		
	LOOP_REVERSE	
}

/*These are the types of Axis' on which a text can be displayed on the UI Canvas*/
public enum TextDisplayAxis
{
	HORIZONTAL,
	VERTICAL
}

/*These are different bahaviour/loop type of text the text can have once it has been displayed*/
public enum TextAnimLoopType
{
	/// <summary>
	/// NONE is 0, so an unset field means the text does not loop.
	/// </summary>
	NONE = 0,		
	LOOP,			
	LOOP_REVERSE	
}

/*It gives Fade-In/Fade-Out animation to an object*/
public enum FadeInOutStatus
{
	In,							/*Fade-In the prefab once in-game*/
	Out,						/*Fade-Out the prefab once in-game*/
	InOut,						/*First Fade-In till the behaviour lasts, then Fade-Out*/
	In_OutAfterCollision,		/*First Fade-In & after collision with player, Fade-Out*/
	InAfterCollision,			/*First Fade-Out & after collision with player, Fade-In*/
	OutAfterCollision,			/*After collision between player and the prefab it gets Faded-Out*/
	/// <summary>
	/// Unlike the others, this member has no description of its behaviour.
	/// </summary>
	InOutAfterCollision
}

/*To Instantiate an object at a random position on specific co-ordinates*/
public enum RandomMoveCoordinates
{
	None,
	XY,
	XZ,
	YZ,
	XYZ
}

/*Game time or Real time (using system time), to animate*/
public enum AnimationTime
{
	GAME_TIME,
	REAL_TIME
}
