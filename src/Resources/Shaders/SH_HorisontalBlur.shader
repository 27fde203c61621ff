// Placeholder: the game's horizontal blur shader is not part of this project; this file declares only its name,
// which ScreenGrabber.GrabWithBlur looks up with Shader.Find.
Shader "Custom/SH_HorisontalBlur" { }
