/*
 * Drives a native Android Java class through static calls: Start configures it with an app name
 * and starts tracking, and quitting stops it.
 */
using UnityEngine;

public class AnalyticsInit : MonoBehaviour {

	private AndroidJavaClass m_AnalyticsConfig;
	
	private AndroidJavaObject m_ActivityObject;
	private AndroidJavaObject m_AppcontextObject;
	
  	public AnalyticsInit () {}

	void Awake() {}
	
	void Start() {
		m_AnalyticsConfig = new AndroidJavaClass("com.valmera.tracker.MainActivity");
		m_AnalyticsConfig.CallStatic("configureAppMeasurement", "Fionna Fights!");
		m_AnalyticsConfig.CallStatic("startActivity");
		m_AnalyticsConfig.CallStatic("comeScoreEnterForeGround");
	}
	
	void OnApplicationQuit(){
		// The handle is set only in Start, so quitting before Start has run makes no calls.
		if(m_AnalyticsConfig!=null){
			m_AnalyticsConfig.CallStatic("stopActivity");
			m_AnalyticsConfig.CallStatic("comeScoreExitForeGround");
		}
	}
	
	void Update () {}

}
