using UnityEngine;


/// <summary>
/// The whole sequence plays twice.
/// </summary>
public class TweenChainGUI : BaseDemoGUI
{
	public Transform[] cubes;


	void Start()
	{
		// build our inidividual chain pieces
		var tweenConfig = new GoTweenConfig()
			.setEaseType( GoEaseType.QuadIn )
			.materialColor( Color.magenta, "_Color", false )
			.eulerAngles( new Vector3( 0, 360, 0 ), false )
			.position( new Vector3( 2, 8, 0 ), true )
			.setIterations( 2, GoLoopType.PingPong );


		// create our chain and append each tween + set a complete handler
		var chain = new GoTweenChain( new GoTweenCollectionConfig().setIterations( 2 ) );
		// Runs once, after both passes of the chain have finished.
		chain.setOnCompleteHandler( c =>
		{
			Debug.Log( "chain complete" );
		} );


		// create a GoTween with our prefab, 0.5 seconds and our config and append it to our chain
		foreach( var cube in cubes )
		{
			var tween = new GoTween( cube, 0.5f, tweenConfig );
			chain.append( tween );
		}



		// set the GoTweenChain as our _tween so it will be paused and played by our base class
		_tween = chain;
	}

}
