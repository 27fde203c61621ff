/*
 * Renders cameras off-screen into a Texture2D, either directly or after repeated vertical and
 * horizontal blur passes. The convenience overloads fill in all cameras, wrap a single camera in
 * an array, or allocate a new texture of the requested size. They then defer to the two Camera[]
 * versions that do the work. Both versions render every camera into a temporary render texture
 * sized to the target texture and make it active. They read it back with ReadPixels and Apply,
 * then clear the active target and release the temporaries.
 */
using System;
using UnityEngine;

namespace Toolbox.CameraTools {
    public static class ScreenGrabber {
        public static Texture2D Grab(int width, int height) {
            Texture2D texture = new Texture2D( width, height );
            Grab( Camera.allCameras, ref texture );
            return texture;
        }

        public static Texture2D Grab(Camera camera, int width, int height) {
            Texture2D texture = new Texture2D( width, height );
            Grab( new[] {camera}, ref texture );
            return texture;
        }

        public static Texture2D Grab(Camera[] cameras, int width, int height) {
            Texture2D texture = new Texture2D( width, height );
            Grab( cameras, ref texture );
            return texture;
        }

        public static void Grab(ref Texture2D texture) {
            Grab( Camera.allCameras, ref texture );
        }

        public static void Grab(Camera camera, ref Texture2D texture) {
            Grab( new[] {camera}, ref texture );
        }

        /// <summary>
        /// The output size comes from the texture, so callers set the size of the result by how
        /// they create it.
        /// </summary>
        public static void Grab(Camera[] cameras, ref Texture2D texture) {
            int width = texture.width;
            int height = texture.height;

            RenderTexture renderTexture = RenderTexture.GetTemporary( width, height, 0, RenderTextureFormat.ARGB32 );
            RenderTexture.active = renderTexture;

            // Cameras render in array order into the same target, and each camera's own
            // targetTexture is put back after its render; a later camera's clear flags decide
            // whether it draws over earlier ones.
            for (int i = 0; i < cameras.Length; i++) {
                Camera camera = cameras[i];
                RenderTexture backupTexture = camera.targetTexture;
                camera.targetTexture = renderTexture;
                camera.Render();
                camera.targetTexture = backupTexture;
            }

            // Reads from RenderTexture.active, set above, into the texture's bottom-left corner;
            // Apply then uploads the new pixels to the GPU.
            texture.ReadPixels( new Rect( 0, 0, width, height ), 0, 0 );
            texture.Apply();

            RenderTexture.active = null;
            RenderTexture.ReleaseTemporary( renderTexture );
        }


        public static Texture2D GrabWithBlur(int width, int height, float strength, int iterations) {
            Texture2D texture = new Texture2D( width, height );
            GrabWithBlur( Camera.allCameras, ref texture, strength, iterations, null );
            return texture;
        }

        public static Texture2D GrabWithBlur(Camera camera, int width, int height, float strength, int iterations) {
            Texture2D texture = new Texture2D( width, height );
            GrabWithBlur( new[] {camera}, ref texture, strength, iterations, null );
            return texture;
        }

        public static Texture2D GrabWithBlur(Camera[] cameras, int width, int height, float strength, int iterations) {
            Texture2D texture = new Texture2D( width, height );
            GrabWithBlur( cameras, ref texture, strength, iterations, null );
            return texture;
        }

        public static void GrabWithBlur(ref Texture2D texture, float strength, int iterations) {
            GrabWithBlur( Camera.allCameras, ref texture, strength, iterations, null );
        }

        public static void GrabWithBlur(Camera camera, ref Texture2D texture, float strength, int iterations) {
            GrabWithBlur( new[] {camera}, ref texture, strength, iterations, null );
        }

        public static void GrabWithBlur(Camera[] cameras, ref Texture2D texture, float strength, int iterations,
                                        Action completionHandler = null) {
            Shader vertBlur = Shader.Find( "Custom/SH_VerticalBlur" );
            Shader horisBlur = Shader.Find( "Custom/SH_HorisontalBlur" );

            // If either shader is not found, nothing is rendered, the texture is left as it was
            // and completionHandler is not called.
            if (vertBlur == null || horisBlur == null) {
                Debug.Log(
                    "You should move 'Custom/SH_VerticalBlur' and 'Custom/SH_HorisontalBlur' shaders to 'Resources' folder" );
                return;
            }

            Material blurMatVert = new Material( vertBlur );
            Material blurMatHoris = new Material( horisBlur );
            blurMatVert.SetFloat( "_Blur", strength );
            blurMatHoris.SetFloat( "_Blur", strength );

            int width = texture.width;
            int height = texture.height;
            RenderTexture backTexture = RenderTexture.GetTemporary( width, height, 0 );
            backTexture.filterMode = FilterMode.Bilinear;
            RenderTexture.active = backTexture;

            for (int i = 0; i < cameras.Length; i++) {
                Camera camera = cameras[i];
                RenderTexture backupTexture = camera.targetTexture;
                camera.targetTexture = backTexture;
                camera.Render();
                camera.targetTexture = backupTexture;
            }

            // Each iteration is a vertical pass then a horizontal pass, each blitting into a fresh
            // temporary and releasing the previous one, so one texture is held between passes.
            // With iterations at 2 there are four blits, and 0 leaves the unblurred render.
            for (int i = 0; i < iterations; i++) {
                RenderTexture tmp = RenderTexture.GetTemporary( width, height, 0 );
                tmp.filterMode = FilterMode.Bilinear;
                Graphics.Blit( backTexture, tmp, blurMatVert );
                RenderTexture.ReleaseTemporary( backTexture );
                backTexture = tmp;

                tmp = RenderTexture.GetTemporary( width, height, 0 );
                tmp.filterMode = FilterMode.Bilinear;
                Graphics.Blit( backTexture, tmp, blurMatHoris );
                RenderTexture.ReleaseTemporary( backTexture );
                backTexture = tmp;
            }

            // Graphics.Blit leaves its destination active, so this reads the last pass, or the
            // camera render itself when there were no iterations.
            texture.ReadPixels( new Rect( 0, 0, width, height ), 0, 0 );
            texture.Apply();

            RenderTexture.active = null;
            RenderTexture.ReleaseTemporary( backTexture );
            // Both materials are created on each call with the given strength and destroyed here.
            UnityEngine.Object.Destroy( blurMatVert );
            UnityEngine.Object.Destroy( blurMatHoris );

            // The handler runs synchronously, after the texture is filled.
            if (completionHandler != null) {
                completionHandler();
            }
        }
    }
}
