/*
 * Concrete player controls component; all behaviour comes from PlayerControlsBase.
 */
using UnityEngine;
 
[AddComponentMenu("Ixrebex/Input/PlayerControls")]
public class PlayerControls : PlayerControlsBase 
{

}
