/*
 * Starts the assigned ProCamera2D cinematic sequence when cinematic_go is called.
 */
using UnityEngine;

using Com.LuisPedroFonseca.ProCamera2D;

public class cinematic_manager : MonoBehaviour {

	public ProCamera2DCinematics Cinematics;

	public void cinematic_go() {
		Cinematics.Play();
	}
}
