/*
 * Swaps the current picture block with its neighbour in CameraTrack's list, animates both blocks
 * to their new slots, shifts their balls' stored positions by picBlockPosAdjust and moves the view
 * to follow the moved block. The back and forward buttons are then shown only where a neighbour
 * exists.
 */
using UnityEngine;

public class ReorderPicblockOnClick : OnClicker {
	public bool forwards;
	
	public override void OnClick () {
		Debug.Log ("current pos for reordering is " + CameraTrack.me.currentPos);
		// Forwards needs a block at currentPos+1 and backwards one at currentPos-1; the buttons
		// switched off at the ends keep the indexes in range.
		if (forwards) {
			//finish the general reorder
			GameObject first = CameraTrack.me.myPicBlocks [CameraTrack.me.currentPos];
			CameraTrack.me.myPicBlocks [CameraTrack.me.currentPos] = CameraTrack.me.myPicBlocks [CameraTrack.me.currentPos + 1];
			CameraTrack.me.myPicBlocks [CameraTrack.me.currentPos + 1] = first;
			//move 1 picblock back
			CameraTrack.me.myPicBlocks [CameraTrack.me.currentPos].GetComponent<Moveto> ().SetNewTarget (CameraTrack.me.getPicblockPos (CameraTrack.me.currentPos));

			//move the first one forward
			CameraTrack.me.currentPos++;
			// currentPos now follows the moved block, so the camera and later clicks stay on the
			// same picture in its new slot.
			first.GetComponent<Moveto> ().SetNewTarget(CameraTrack.me.getPicblockPos(CameraTrack.me.currentPos));

			//move the contained positions of the now second picblock forward
			foreach (GameObject g in first.GetComponent<Picblocker>().myBalls) {
				g.GetComponent<EditWaypointOnClick> ().myPos = g.GetComponent<EditWaypointOnClick> ().myPos + CameraTrack.me.picBlockPosAdjust;
				// In theater mode each slot is also offset by (0, 10.2, -2.5) times its index;
				// example, slot 2 adds (0, 20.4, -5).
				g.GetComponent<Moveto> ().SetNewTarget (CameraTrack.me.theaterMode ? g.GetComponent<EditWaypointOnClick> ().myPos + new Vector3 (0, 10.2f, -2.5f) * CameraTrack.me.currentPos : g.GetComponent<EditWaypointOnClick> ().myPos);
			}


			//move the contained positions of the now first picblock backward
			foreach (GameObject g in  CameraTrack.me.myPicBlocks[CameraTrack.me.currentPos - 1].GetComponent<Picblocker>().myBalls) {
				g.GetComponent<EditWaypointOnClick> ().myPos = g.GetComponent<EditWaypointOnClick> ().myPos - CameraTrack.me.picBlockPosAdjust;
				// The other block's balls jump straight to their new spots instead of animating.
				g.GetComponent<Moveto> ().InstantComplete ();
				g.transform.position = CameraTrack.me.theaterMode ? g.GetComponent<EditWaypointOnClick> ().myPos  + new Vector3 (0, 10.2f, -2.5f) * (CameraTrack.me.currentPos - 1) : g.GetComponent<EditWaypointOnClick> ().myPos ;
			}
		}else {
			//finish the general reorder
			GameObject first = CameraTrack.me.myPicBlocks [CameraTrack.me.currentPos];
			CameraTrack.me.myPicBlocks [CameraTrack.me.currentPos] = CameraTrack.me.myPicBlocks [CameraTrack.me.currentPos -1];
			CameraTrack.me.myPicBlocks [CameraTrack.me.currentPos - 1] = first;

			//move the current picblock forward
			CameraTrack.me.myPicBlocks[CameraTrack.me.currentPos].GetComponent<Moveto> ().SetNewTarget(CameraTrack.me.getPicblockPos(CameraTrack.me.currentPos));
			// The block arriving in the current slot fades in through Revealer.
			CameraTrack.me.myPicBlocks [CameraTrack.me.currentPos].GetComponent<Revealer> ().revealing = true;
			CameraTrack.me.myPicBlocks [CameraTrack.me.currentPos].GetComponent<Revealer> ().enabled = true;

			//move the second one back
			CameraTrack.me.currentPos--;
			first.GetComponent<Moveto> ().SetNewTarget(CameraTrack.me.getPicblockPos(CameraTrack.me.currentPos));

			//move the pieces within the back picblock forward
			foreach (GameObject g in first.GetComponent<Picblocker>().myBalls) {
				g.GetComponent<EditWaypointOnClick> ().myPos = g.GetComponent<EditWaypointOnClick> ().myPos - CameraTrack.me.picBlockPosAdjust;
				g.GetComponent<Moveto> ().SetNewTarget (CameraTrack.me.theaterMode ? g.GetComponent<EditWaypointOnClick> ().myPos + new Vector3 (0, 10.2f, -2.5f) * CameraTrack.me.currentPos : g.GetComponent<EditWaypointOnClick> ().myPos);
			}


			//move the contained positions of the newly back forward
			foreach (GameObject g in  CameraTrack.me.myPicBlocks[CameraTrack.me.currentPos + 1].GetComponent<Picblocker>().myBalls) {
				g.GetComponent<EditWaypointOnClick> ().myPos = g.GetComponent<EditWaypointOnClick> ().myPos + CameraTrack.me.picBlockPosAdjust;
				g.GetComponent<Moveto> ().InstantComplete ();
				g.transform.position = CameraTrack.me.theaterMode ? g.GetComponent<EditWaypointOnClick> ().myPos  + new Vector3 (0, 10.2f, -2.5f) * (CameraTrack.me.currentPos + 1) : g.GetComponent<EditWaypointOnClick> ().myPos ;
			}
		}
		// Button states and the camera target are worked out from the updated currentPos.
		CameraTrack.me.myPicblockBacker.SetActive (CameraTrack.me.currentPos != 0);
		CameraTrack.me.myPicblockForwarder.SetActive (!(CameraTrack.me.currentPos == CameraTrack.me.maxPos));
		CameraTrack.me.gameObject.GetComponent<Moveto> ().SetNewTarget (new Vector3 (0, 0, CameraTrack.me.theaterMode ? -7f + 0.998f * CameraTrack.me.currentPos : 0) + CameraTrack.me.picBlockPosAdjust * CameraTrack.me.currentPos);
	}
}
