/*
 * Follows a single pointer, the mouse in the OSX editor and a single touch elsewhere, and
 * classifies each press as a tap or as a swipe locked to one axis. Each Update clears the previous
 * frame's emissions, runs the chosen input function and then dispatches any start emitted this
 * frame. The input function drives input_started, input_active and input_finished, which set the
 * static emission fields that other code reads for one frame. Handlers register by GameObject name
 * and are called when a main-camera raycast hits an object of that name. All state is static, so
 * every instance shares it.
 */
using System;

using UnityEngine;
using UnityScript;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using Boo.Lang;

[System.Serializable]
public class touchTracker : MonoBehaviour
{

	/// <summary>
	/// Lets a parameterless Action be stored and called as an ICallable. Call ignores its arguments
	/// and returns null.
	/// </summary>
	internal sealed class ActionCallable : ICallable
	{
		private readonly Action action;

		public ActionCallable(Action action)
		{
			this.action = action;
		}

		public object Call(object[] args)
		{
			action();
			return null;
		}
	}

	/// <summary>
	/// Allowed drift per axis, in pixels. Awake overwrites it with 5 for the editor mouse or 20 for
	/// touch.
	/// </summary>
	public static float tap_threshold = 4;
	/// <summary>
	/// 0 while idle and 1 while a press is in progress.
	/// </summary>
	public static int touch_active;

	public static ICallable input_function;

	/// <summary>
	/// Parallel arrays: the name at index i pairs with the handler at index i. Each registration
	/// grows both arrays by one.
	/// </summary>
	public static string[] event_names_start = new string[0];
	public static ICallable[] event_functions_start = new ICallable[0];
	public static string[] event_names_end = new string[0];
	public static ICallable[] event_functions_end = new ICallable[0];

	public static Touch last_recorded_touch;
	public static bool current_swipe;
	public static UnityScript.Lang.Array input_coords_start;
	public static UnityScript.Lang.Array input_coords_end;
	/// <summary>
	/// 0 means no axis yet, 1 vertical and 2 horizontal.
	/// </summary>
	public static int gesture_direction;
	
	public static UnityScript.Lang.Array current_gesture;
	public static int touch_id;
	/// <summary>
	/// The emission fields hold -1 sentinels when inactive, and Update clears them at the start of
	/// the next frame.
	/// </summary>
	public static bool emission_tap_active;	
	public static Vector2 emission_tap_coords;
	public static bool emission_gesture_active;
	public static Vector3 emission_gesture_contents;
	public static Vector2 emission_tap_start_cords;
	
	//strokes
	
	public static float distanceLastSwipe;
	public static float durationLastSwipe;
	public static float lastX;
	public static float lastY;
	public static float velocity;

	public void Awake() {
	
		// reset_touches creates current_gesture, which store_cords needs. It also emits a (-1,-1)
		// movement event, which the lines below clear.
		reset_touches();
		emission_tap_active = false;
		emission_tap_coords = new Vector2(-1 , -1);
		emission_tap_start_cords = new Vector2(-1 , -1);
		emission_gesture_active = false;
		emission_gesture_contents = new Vector3(-1,-1,-1);
		// Only the OSX editor uses the mouse; every other platform reads touches.
		if( Application.platform == RuntimePlatform.OSXEditor ) {
			input_function = new ActionCallable(calculate_mouse_input);
			touchTracker.tap_threshold = 5;
		} else {
			input_function = new ActionCallable(calculate_touch_input);
			touchTracker.tap_threshold = 20;	//mobile tap threshold high since iphones are shit with their tap
		}
		
	}
	
	/// <summary>
	/// Duplicate names are kept, so each registration runs. The Action receives nothing, because
	/// ActionCallable drops the hit object that touch_started passes.
	/// </summary>
	public static void onTouchStart (GameObject @object, Action f){
		var a = new string[event_names_start.Length + 1];
		var k = 0;
		foreach (string element in event_names_start) {
			a[k] = element;
			k++;
		}
		a[k] = @object.name;
		event_names_start = a;
		
		var b = new ICallable[event_functions_start.Length + 1];
		var l = 0;
		foreach (ICallable element2 in event_functions_start) {
			b[l] = element2;
			l++;
		}
		b[l] = new ActionCallable(f);
		event_functions_start = b;
	}
	
	/// <summary>
	/// Stores the ICallable as given, so the hit GameObject from tap_ended arrives in its args.
	/// </summary>
	public static void onTouchEnd (GameObject @object, ICallable f) {
		
		var a = new string[event_names_end.Length + 1];
		var k = 0;
		foreach (string element in event_names_end) {
			a[k] = element;
			k++;
		}
		a[k] = @object.name;
		event_names_end = a;
		
		var b = new ICallable[event_functions_end.Length + 1];
		var l = 0;
		foreach (ICallable element2 in event_functions_end) {
			b[l] = element2;
			l++;
		}
		b[l] = f;
		event_functions_end = b;
		
	}
	
	public static void touch_started() {

		// Uses the start point emitted this frame and casts up to 10000 units.
		Ray ray = Camera.main.ScreenPointToRay(emission_tap_start_cords);
		RaycastHit hit;
		
		if(Physics.Raycast(ray, out hit, 10000)){
		
			var p = 0;
			foreach (var obj in event_names_start) {
				// Matching is by name, so every object that shares a name fires the same handlers.
				if (obj == hit.collider.gameObject.name){
					ICallable func = event_functions_start[p];
					func.Call(new object[] { hit.collider.gameObject });
				}
				p++;
			}
			
		}
		
		// Seeds lastX/lastY so the first swipe distance is measured from the start point.
		lastX = emission_tap_start_cords[0];
		lastY = emission_tap_start_cords[1];
		
	}
	
	public static void tap_ended() {
		
		Vector3 endcords = new Vector3(RuntimeServices.UnboxSingle(input_coords_end[0]), RuntimeServices.UnboxSingle(input_coords_end[1]), 0);
		Ray ray = Camera.main.ScreenPointToRay(endcords);
		RaycastHit hit;

		if(Physics.Raycast(ray, out hit, 10000)){
		
			var p = 0;
			foreach (var obj in event_names_end) {
				if (obj == hit.collider.gameObject.name){
					ICallable func = event_functions_end[p];
					func.Call(new object[] { hit.collider.gameObject });
				}
				p++;
			}
			
		}
		
	}

	public void Update() {
	
		if(emission_tap_start_cords.x != -1) emission_tap_start_cords = new Vector2(-1 , -1);	//just one frame + this is a fix due to the ios problem
		
		if( emission_tap_active == true){
			emission_tap_active = false;
			emission_tap_coords = new Vector2(-1 , -1);
		}
		
		if(emission_gesture_active == true){
			emission_gesture_active = false;
			emission_gesture_contents = new Vector3(-1,-1,-1);
		}

		input_function.Call(new object[0]);
		if(emission_tap_start_cords[0] != -1 ) touch_started();
		
	}
	
	/// <summary>
	/// A release counts as a tap when both axes stay within the threshold. With threshold 20, a
	/// start of (100,100) and an end of (112,95) give 12 and 5, a tap; an end of (130,100) gives
	/// 30, not a tap.
	/// </summary>
	public static void check_for_tap() {	//4 pixels ok.
	
		float start_x = RuntimeServices.UnboxSingle(input_coords_start[0]);
		float start_y = RuntimeServices.UnboxSingle(input_coords_start[1]);
		float end_x = RuntimeServices.UnboxSingle(input_coords_end[0]);
		float end_y = RuntimeServices.UnboxSingle(input_coords_end[1]);
		
		float dif_x = start_x - end_x;
		float dif_y = start_y - end_y;
		if( dif_x < 0 ) dif_x *= -1;
		if( dif_y < 0 ) dif_y *= -1;
		if( dif_x <= touchTracker.tap_threshold && dif_y <= touchTracker.tap_threshold ){
			tap_ended();
			emit_tap_event(end_x , end_y);
		}

	
	}
		
	public static void input_started(float x , float y){

		touch_active = 1;
		input_coords_start = new float[] { x , y , Time.timeSinceLevelLoad };
		store_cords(x,y);
		// An integer Random.Range excludes its upper bound, so ids run from 0 to 999998.
		touch_id = UnityEngine.Random.Range(0,999999);
		emit_tap_start_event(x,y);
	}
	
	public static void input_finished(float x , float y) {
	
		input_coords_end = new float[] { x , y , Time.timeSinceLevelLoad };
		store_cords(x,y);
		// A press that became a swipe skips the tap check. reset_touches then emits a (-1,-1)
		// movement with the old direction before zeroing it.
		if( !current_swipe ){ check_for_tap(); }
	
		reset_touches();
	}
	
	public static void input_active(float x , float y){

		//update cords here
		store_cords(x,y);
		
		float start_x = RuntimeServices.UnboxSingle(input_coords_start[0]);
		float start_y = RuntimeServices.UnboxSingle(input_coords_start[1]);
		
		float dif_x = start_x - x;
		float dif_y = start_y - y;
		// The axis locks on the first sample past the threshold, and the larger difference wins.
		// From (100,100) to (130,110) the differences are 30 and 10, so the direction becomes 2.
		// Ties go vertical.
		if(gesture_direction == 0){	//no direction there
			if( dif_x < 0 ) dif_x *= -1;
			if( dif_y < 0 ) dif_y *= -1;
			if( dif_x > touchTracker.tap_threshold || dif_y > touchTracker.tap_threshold ){
				if( dif_x > dif_y ) gesture_direction = 2; else gesture_direction = 1;	//x 2 , y 1
				
			}
			
		} else {	//direction already recognized
			
			float dif_x_last = lastX - x;
			float dif_y_last = lastY - y;
			float dif_last = 0;

			
			if(gesture_direction == 1){	//y
				// The step is a percentage of the screen: 54 px on a 1080-high screen gives 5. A
				// zero step keeps the previous distance.
				dif_last = 100 * Mathf.Abs(dif_y_last) / Screen.height;
			} else {
				dif_last = 100 * Mathf.Abs(dif_x_last) / Screen.width;
			}
			if(dif_last > 0) distanceLastSwipe = dif_last;

		}
		
		if(gesture_direction > 0) track_gesture(x , y);
		
		// velocity is this per-sample percentage, not a rate over time.
		velocity = distanceLastSwipe;
		
		lastX = x;
		lastY = y;
	
		
	}
	
	public static void track_gesture(float x , float y){

		current_swipe = true;
		emit_movement_event(x,y , gesture_direction);

	}
	
	public static void store_cords(float x , float y){
		current_gesture.Push(new float[] { x, y });
	}

	public static void reset_touches(){
		touch_active = 0;
		current_swipe = false;

		// -1 marks that no coordinates are recorded.
		input_coords_start = new int[] { -1, -1, 0 };
		input_coords_end = new int[] { -1, -1, 0 };
		emit_movement_event(-1,-1 , gesture_direction);
		
		gesture_direction = 0;
		current_gesture = new UnityScript.Lang.Array();
	}
	
	
	public static void calculate_mouse_input(){

		// On the release frame, input_active runs before input_finished, so the final position is
		// tracked once more.
		if(touch_active == 0 && Input.GetMouseButtonDown(0) == true){	//input started
			input_started(Input.mousePosition[0] , Input.mousePosition[1]);
		} else {

			if(touch_active == 1) input_active(Input.mousePosition.x , Input.mousePosition.y);
			if(Input.GetMouseButtonUp(0) == true ){
				input_finished(Input.mousePosition[0] , Input.mousePosition[1]);
			}
		}
		
	}
	
	public static void calculate_touch_input(){
		
		var touch_count =0;
		// last_recorded_touch keeps the last touch seen, so after the fingers lift it still holds
		// their final position for input_finished.
		foreach (Touch touch in Input.touches) {
			if (touch.phase != TouchPhase.Canceled) touch_count++;
			last_recorded_touch = touch;
		}
		
		// Any count other than one, including a second finger, finishes the press; a later frame
		// with exactly one touch starts a new press.
		if(touch_count != 1 ){	//no touch there, make sure everything stops
			if( touch_active > 0 ) {
				input_finished(last_recorded_touch.position.x , last_recorded_touch.position.y);
			}
		}else if( touch_active == 0 ){	//1 finger and no active touches -> touch started
			input_started(last_recorded_touch.position.x , last_recorded_touch.position.y );

		} else if ( touch_active == 1 ){ // input not in grace and still going
			input_active( last_recorded_touch.position.x , last_recorded_touch.position.y );
		}
	}
	
	public static void emit_tap_event(float x , float y){
		emission_tap_active = true;
		emission_tap_coords = new Vector2(x,y);
	}
	
	public static void emit_movement_event(float x , float y , int direction){
		emission_gesture_active = true;
        emission_gesture_contents = new Vector3(x,y , direction);
	}
	
	public static void emit_tap_start_event(float x , float y){
		emission_tap_start_cords = new Vector2(x,y);
	}
	
	/// <summary>
	/// Scales the offset from the start to the latest gesture position by screen size and by
	/// depth/100. On a 1000-wide screen, 600 to 400 gives 20%, and at depth 50 the result is 10.
	/// The horizontal result is returned as x even though the local names swap.
	/// </summary>
	public static Vector2 get_input_difference_at_depth(float depth) {

		float start_x = RuntimeServices.UnboxSingle(input_coords_start[0]);
		float start_y = RuntimeServices.UnboxSingle(input_coords_start[1]);
	
		float dif_x = start_x - emission_gesture_contents.x;
		float dif_y = start_y - emission_gesture_contents.y;
	
		float dif_screen_height = 100 * dif_y / Screen.height;
		float dif_screen_width = 100 * dif_x / Screen.width;
	
		float dif_Xr = dif_screen_height * (depth * 0.01f);
		float dif_Yr = dif_screen_width * (depth * 0.01f);
	
		return new Vector2(dif_Yr , dif_Xr);

	}
	
} // class touchTracker
