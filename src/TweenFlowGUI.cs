using UnityEngine;


public class TweenFlowGUI : BaseDemoGUI
{
	public Transform[] cubes;


	void Start()
	{
		// build our tween config
		var tweenConfig = new GoTweenConfig()
			.setEaseType( GoEaseType.QuadIn )
			.materialColor( Color.magenta, "_Color", false )
			.eulerAngles( new Vector3( 0, 360, 0 ), false )
			.position( new Vector3( 2, 8, 0 ), true )
			.setIterations( 2, GoLoopType.PingPong );


		// create a Flow instance and set 2 loops and a complete handler
		var flow = new GoTweenFlow( new GoTweenCollectionConfig().setIterations( 2 ) );
		// Runs after both flow iterations have ended.
		flow.setOnCompleteHandler( f =>
		{
			Debug.Log( "flow complete" );
		} );


		// keep track of our own start time for each tween inserted into the Flow
		float startTime = 0;

		// Start times step by 0.25 s while each tween lasts 0.5 s per iteration, so neighbours
		// overlap. Three cubes start at 0, 0.25 and 0.5 s.
		foreach( var cube in cubes )
		{
			// create our GoTween instance so we can insert into our Flow later
			var tween = new GoTween( cube, 0.5f, tweenConfig );
			flow.insert( startTime, tween );

			// the tweens overlap so use a short offset
			startTime += 0.25f;
		}



		// set the GoTweenFlow as our _tween so it will be paused and played by our base class
		_tween = flow;
	}

}
