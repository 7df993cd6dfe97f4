/*
 * Holds a sign object and finds the application component the first time it is needed, caching the
 * result.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignElement
{
	private BumboApplication bumboApp;
	private bool bumboAppFound = false;

	private GameObject sign;

	public BumboApplication app {
		get {
			// The flag is set before the search, so the tag lookup runs at most once; assigning
			// through the setter skips the search entirely.
			if( !bumboAppFound ) {
				bumboAppFound = true;
				bumboApp = GameObject.FindGameObjectWithTag( "Application" ).GetComponent<BumboApplication>();
			}

			return bumboApp;
		}

		set {
			bumboAppFound = true;
			bumboApp = value;
		}
	}

	public GameObject Sign {
		get { return sign; }
		set { sign = value; }
	}
}
