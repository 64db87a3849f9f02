using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SD.Tools.Algorithmia.GeneralDataStructures;

namespace Generator
{
    /// <summary>
    /// direct camera setup
    /// </summary>
	static class Cameras
	{
        #region Fields

        /// <summary>
        /// Only EnableCamera assigns this, so it stays null until a camera is enabled and keeps
        /// pointing at a destroyed camera after Remove or ClearAll.
        /// </summary>
        private static CameraBase currentCamera;
        /// <summary>
        /// Multicast delegate built from each camera's Reset in AddCamera; Remove and the clear
        /// methods unsubscribe each removed camera so a reset never reaches a destroyed object.
        /// </summary>
        private static CameraBase.OnReset resetCameras;

        /// <summary>
        /// is the camera set to follow any objects
        /// useful to see if you want to move only the player or other stuff too (like drag stones around)
        /// </summary>
        public static bool CameraFollow = false;
        /// <summary>
        /// Keyed by display name. AddCamera uses Dictionary.Add, so creating a second camera with
        /// an existing name throws an ArgumentException.
        /// </summary>
        private static Dictionary<string, CameraContainer> cameraList = new Dictionary<string, CameraContainer>();

        /// <summary>
        /// current camera shadowtarget, used to parent the character shadow to the camera
        /// </summary>
        public static Transform shadowTarget = null;

        /// <summary>
        /// current shadow for the camera
        /// </summary>
        public static CharacterShadow shadow = null;
        /// <summary>
        /// One owner can map to several containers; ClearAllFromOwner uses this to find and destroy
        /// all of them together.
        /// </summary>
        private static MultiValueDictionary<UnityEngine.Object, CameraContainer> owners = new MultiValueDictionary<UnityEngine.Object, CameraContainer>();
        /// <summary>
        /// Filled in AddCamera only when the runtime type is exactly CameraFollow; Remove, ClearAll
        /// and ClearAllFromOwner take out the cameras they destroy.
        /// </summary>
        private static List<CameraFollow> cameraFollows = new List<CameraFollow>();
        private static LayerMask cullingMask = 0;
        private static List<CameraContainer> usableCameras = new List<CameraContainer>();
        /// <summary>
        /// All 32 entries start at zero, and Unity treats a zero layer cull distance as the far
        /// clip plane. Every camera gets this same array in SetupCamera.
        /// </summary>
        private static float[] distances = new float[32];
        private static int previousAntiAlias = 0;

        #endregion Fields 

        #region Properties

         /// <summary>
        /// list of cameras that the user can use to switch between.
        /// cameras have names properties to
        /// camera cull properties
        /// ownership properties -which object owns the camera
        /// display name - which is the code name
        /// usages -when used in a dungeon cut scene
        /// </summary>
       public static Dictionary<string, CameraContainer> CameraList
        {
            get { return cameraList; }
            // Replacing the dictionary does not update owners, usableCameras or cameraFollows, so
            // those can then refer to cameras that are no longer in the list.
            set { cameraList = value; }
        }

        /// <summary>
        /// resets all registered cameras
        /// </summary>
        public static void ResetCameras()
        {
            // The null check is required because invoking a delegate with no subscribers throws.
            if (resetCameras != null)
            {
                resetCameras();
            }
        }

        /// <summary>
        /// Cull the screen with the specified culling mask (bit 1 represents layer 1, etc... )
        /// </summary>
        public static LayerMask CullingMask
        {
            get { return cullingMask; }
            set
            {
                // Only cameras already registered are updated. Cameras added later get their mask
                // from AddCamera, not from this stored value.
                foreach (CameraContainer container in cameraList.Values)
                {
                    if (container.Camera.cameraExists)
                    {
                        container.Camera.camera.cullingMask = value;
                    }
                }
                cullingMask = value;
            }
        }

        /// <summary>
        /// the camera container marked as playeruse=true 
        /// these are the cameras the user can use to switch between
        /// </summary>
        public static List<CameraContainer> UsableCameraList
        {
            get { return usableCameras; }
        }

        #endregion Properties 

        #region Methods

        /// <summary>
        /// destroys all cameras
        /// </summary>
        public static void ClearAll()
        {
            // Unparents the shadow target first; otherwise DestroyImmediate on its camera would
            // destroy the shadow target too.
            if (shadowTarget != null)
                shadowTarget.parent = null;

            foreach (CameraContainer container in cameraList.Values)
            {
                if (container.Camera != null)
                {
                    EZAnimator.instance.End(container.Camera.gameObject);
                    // Detaches the shared audio listener before the destroy so it survives as its
                    // own object.
                    AudioListen a = container.Camera.GetComponentInChildren<AudioListen>();
                    if (a != null)
                        a.transform.parent = null;
                    resetCameras -= container.Camera.Reset;
                    GameObject.DestroyImmediate(container.Camera.gameObject);
                }
            }
            // currentCamera is not reset.
            cameraFollows.Clear();
            owners.Clear();
            cameraList.Clear();
            usableCameras.Clear();
        }

        /// <summary>
        /// deletes a camera, can be used for any camera not just creating dungeon cameras
        /// </summary>
        /// <param name="owner">owner of the camera</param>
        public static void ClearAllFromOwner(UnityEngine.Object owner)
        {
            // A null owner returns immediately.
            if (owner == null) return;
            lock (owners)
            {
                // The second argument is passed to GetValues as true; the loop only reads the
                // returned values and never changes owners while it runs. owners.Remove is called
                // only after the loop finishes.
                foreach (CameraContainer container in owners.GetValues(owner, true))
                {
                    // Detaches the shadow target if it hangs anywhere under this camera's
                    // transform, such as under the camera's target child, so it is not destroyed
                    // along with the camera.
                    if (shadowTarget != null && shadowTarget.IsChildOf(container.Camera.transform))
                    {
                        shadowTarget.parent = null;
                    }
                    EZAnimator.instance.End(container.Camera.gameObject);
                    resetCameras -= container.Camera.Reset;
                    cameraFollows.Remove(container.Camera as CameraFollow);
                    AudioListen a = container.Camera.GetComponentInChildren<AudioListen>();
                    if (a != null)
                        a.transform.parent = null;
                    // Removes by container.Name, so the name must still match the dictionary key.
                    cameraList.Remove(container.Name); GameObject.DestroyImmediate(container.Camera.gameObject); usableCameras.Remove(container);
                }
                owners.Remove(owner);
            }
        }

        /// <summary>
        /// get the current camera
        /// </summary>
        /// <returns>CameraBase</returns>
        public static CameraBase CurrentCamera()
        {
            return currentCamera;
        }

        /// <summary>
        /// Enables a camera by name
        /// this is used internally to switch to camera
        /// </summary>
        /// <param name="name">string name of camera</param>
        /// <returns>CameraComponent</returns>
        public static CameraBase EnableCamera(string name)
        {
            // An unknown name changes nothing and returns the previous current camera, which may
            // be null.
            if (cameraList.ContainsKey(name))
            {
                currentCamera = cameraList[name].Camera;
                SetupShadowTarget();
                // Stops any EZ animation on every other camera before disabling it, so a running
                // camera move does not go on driving a hidden camera.
                foreach (string n in cameraList.Keys)
                {
                    if (n != name)
                    {
                        EZAnimator.instance.End(cameraList[n].Camera.gameObject);
                        cameraList[n].Camera.Enabled = false;
                    }
                }
                currentCamera.Enabled = true;
                // The single AudioListen instance moves with the active camera and is zeroed
                // locally, so sound is heard from the viewpoint actually shown.
                AudioListen.Instance.transform.parent = currentCamera.transform;
                AudioListen.Instance.transform.localPosition = Vector3.zero;
                AudioListen.Instance.transform.localRotation = Quaternion.identity;
                // Follow mode is decided by the camera's name, not its type. Any name containing
                // "follow" in any case, such as "MyFollowCam", sets CameraFollow to true.
                if (name.ToLower().Contains("follow"))
                {
                    CameraFollow = true;
                }
                else
                {
                    CameraFollow = false;
                }
                // Cameras without a target get a child placed 25 units ahead. The shadow target
                // was set up earlier in this method, before this child existed, so it is not
                // parented to it until SetupShadowTarget runs again.
                if (currentCamera.target == null)
                {
                    GameObject targetObject = new GameObject("CameraTarget");
                    targetObject.transform.position = currentCamera.transform.position + currentCamera.transform.forward * 25.0f;
                    targetObject.transform.parent = currentCamera.transform;
                    currentCamera.target = targetObject.transform;
                }
            }
            return currentCamera;
        }

        /// <summary>
        /// setup shadow target so as not to get floating characters after looking around
        /// </summary>
        public static void SetupShadowTarget()
        {
            // Precondition: currentCamera must be non-null, because this reads its target without
            // a null check.
            if (shadowTarget != null)
            {
                if (currentCamera.target != null)
                {
                    shadowTarget.parent = currentCamera.target;
                    shadowTarget.localPosition = Vector3.zero;
                }
                else
                {
                    Camera cam = currentCamera.camera;
                    // Gets the world point at the screen centre on the near plane. Its distance
                    // from the camera is roughly nearClipPlane, 0.1 from SetupCamera, so the
                    // shadow target ends up about 0.1 × 50.5 ≈ 5 units straight ahead.
                    Vector3 here = cam.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, cam.nearClipPlane));
                    shadowTarget.parent = cam.transform;
                    shadowTarget.localPosition = (Vector3.forward * Vector3.Distance(here, cam.transform.position) * 50.5f);
                }
            }
            if (shadow != null)
            {
                // Moves the shadow only when it has a target, so it follows the new parent right
                // away instead of waiting a frame.
                if (shadow.target != null)
                {
                    shadow.OrientToEncloseTarget();
                    shadow.Move();
                }
            }
        }

        /// <summary>
        /// Set the target and free rotation of all follow cameras.
        /// </summary>
        public static void SetFollow(bool freeRotation, Transform target)
        {
            // Changes every registered follow camera, including disabled ones, so switching back
            // to any of them keeps the same target.
            for (int i = 0; i < cameraFollows.Count; i++)
            {
                CameraFollow f = cameraFollows[i];
                f.target = target;
                f.freeRotation = freeRotation;
            }
        }

        /// <summary>
        /// Sets the camera bounds.
        /// </summary>
        /// <param name="bounds">Bounds.</param>
        public static void SetBounds(Collider bounds)
        {
            foreach (CameraFollow c in cameraFollows)
            {
                c.bounds = bounds;
            }
        }

        /// <summary>
        /// this is really an internal function to set the camera stuff
        /// explicitly.
        /// </summary>
        public static void ManualUpdate()
        {
            if (shadowTarget != null && currentCamera != null)
            {
                float yaw = 0.0f;
                // Falls back to zero yaw if the angle is NaN or infinite, so the shadow rotation
                // never receives a non-finite value.
                if (!float.IsNaN(currentCamera.thisTransform.rotation.eulerAngles.y))
                {
                    if (!float.IsInfinity(currentCamera.thisTransform.rotation.eulerAngles.y))
                    {
                        yaw = currentCamera.thisTransform.rotation.eulerAngles.y;
                    }
                }
                // Copies only the camera's yaw, so the shadow turns with the view but stays level.
                shadowTarget.transform.rotation = Quaternion.Euler(0f, yaw, 0f);
            }
        }

        /// <summary>
        /// disable the passed camera.
        /// </summary>
        /// <param name="name"></param>
        public static void DisableCamera(string name)
        {
            if (cameraList.ContainsKey(name))
            {
                EZAnimator.instance.End(cameraList[name].Camera.gameObject);
                cameraList[name].Camera.Enabled = false;
            }

        }

        /// <summary>
        /// Remove a camera by name.
        /// </summary>
        /// <param name="name"></param>
        public static void Remove(string name)
        {
            // Unlike DisableCamera, an unknown name throws KeyNotFoundException here.
            EZAnimator.instance.End(cameraList[name].Camera.gameObject);
            int i = 0;
            // Unparents the shadow target for any camera removed, not only its own parent;
            // SetupShadowTarget has to run again to reattach it.
            if (shadowTarget != null)
                shadowTarget.transform.parent = null;
            // i follows each uiCameras entry's index as found before any removal is made.
            foreach (EZCameraSettings c in UIManager.instance.uiCameras)
            {
                if (c.camera == cameraList[name].Camera.camera)
                {
                    UIManager.instance.RemoveCamera(i);
                }
                i++;
            }
            // Done before DestroyImmediate, while the camera's name is still valid.
            usableCameras.RemoveAll(container => container.Name == name);
            owners.GetValues(cameraList[name].Owner, true).Remove(cameraList[name]);
            resetCameras -= cameraList[name].Camera.Reset;
            cameraFollows.Remove(cameraList[name].Camera as CameraFollow);
            GameObject.DestroyImmediate(cameraList[name].Camera.gameObject);
            cameraList.Remove(name);
        }

        /// <summary>
        /// makes all cameras look at the passed rigidbody
        /// </summary>
        /// <param name="targetRigidbody"></param>
        public static void SetLookAtRigidbody(Rigidbody targetRigidbody)
        {
            // Only player-usable cameras are retargeted; cameras where playerCanUse is false keep
            // their look-at.
            foreach (CameraContainer container in usableCameras)
            {
                container.Camera.SetLookAtRigidbody(targetRigidbody);
            }
        }

        /// <summary>
        /// makes all cameras look at the passed transform
        /// </summary>
        /// <param name="targetTransform"></param>
        public static void SetLookAtTransform(Transform targetTransform)
        {
            foreach (CameraContainer container in usableCameras)
            {
                container.Camera.SetLookAtTransform(targetTransform);
            }
        }

        /// <summary>
        /// get a list of cameras owned by the passed object
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="filterNonPlayerUsable"></param>
        /// <returns></returns>
        public static List<string> GetCameras(UnityEngine.Object owner, bool filterNonPlayerUsable)
        {
            List<string> list = new List<string>();
            foreach (CameraContainer container in cameraList.Values)
            {
                // Owners are compared by reference. With filterNonPlayerUsable false, every camera
                // of that owner is listed.
                if (container.Owner == owner)
                {
                    if ((filterNonPlayerUsable && container.PlayerCanUse) || !filterNonPlayerUsable)
                    {
                        list.Add(container.Name);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// This not only setups up the camera - it
        /// determines which cameras will render which objects
        /// all objects are actually on most cameras
        /// </summary>
        /// <param name="cam">The camera.</param>
        private static void SetupCamera(CameraBase cam)
        {
            Camera camera;
            // The prefab may already carry a Camera; one is added only when it is missing, so a
            // GameObject never ends up with two.
            if (cam.camera == null)
            {
                camera = cam.gameObject.AddComponent<Camera>();
            }
            else
            {
                camera = cam.camera;
            }
            camera.clearFlags = CameraClearFlags.Skybox;
            camera.backgroundColor = Color.black;
            camera.renderingPath = RenderingPath.UsePlayerSettings;
            camera.nearClipPlane = 0.1f;
            camera.farClipPlane = 15000f;
            // Spherical culling measures each layer's cull distance as a radius from the camera,
            // so objects at the screen edges do not pop in or out as the view turns.
            camera.layerCullDistances = distances;
            camera.layerCullSpherical = true;
        }


        public static void AddEffects(CameraBase cam)
        {
                PostProcessAntiAlias fx = cam.GetComponent<PostProcessAntiAlias>();
            if (fx == null)
            {

                cam.gameObject.AddComponent<PostProcessAntiAlias>();
            }
        }

        public static void RemoveEffects(CameraBase cam)
        {
            PostProcessAntiAlias fx = cam.GetComponent<PostProcessAntiAlias>();
            // Passes whatever GetComponent returned, including null when no effect was added.
            GameObject.DestroyImmediate(fx);
        }

        /// <summary>
        /// Adds the newly created camera to our camera dictionary
        /// </summary>
        /// <param name="cam">The camera</param>
        /// <param name="name">The name.</param>
        /// <param name="inGame">What layer to set the camera to.  We're using layers as cameras so we can share
        /// more global objects like the light bulb, etc.</param>
        /// <param name="owner">Who created the camera.</param>
        /// <param name="playerCanUse"></param>
        private static void AddCamera(string name, UnityEngine.Object owner, CameraBase cam, bool inGame, bool playerCanUse)
        {
            cam.displayName = name;
            if (cam.camera != null)
            {
                // New cameras start disabled; only EnableCamera turns one on. The in-game flag
                // chooses between the game-layer and UI-layer masks.
                cam.camera.enabled = false;
                if (inGame)
                {
                    cam.camera.cullingMask = Layers.Instance.GameCameras;
                }
                else
                {
                    cam.camera.cullingMask = Layers.Instance.UICameras;
                }
            }
            CameraContainer c = new CameraContainer(owner, cam, name, playerCanUse);
            // The name is added first, so a name already in use throws before anything else is
            // registered.
            cameraList.Add(name, c);
            owners.Add(owner, c);
            resetCameras += cam.Reset;
            if (playerCanUse)
            {
                usableCameras.Add(c);
            }
            // An exact type check, so a subclass of CameraFollow is not added to cameraFollows.
            if (typeof(CameraFollow) == cam.GetType())
            {
                cameraFollows.Add((CameraFollow)cam);
            }
        }

        public static CameraBase CreateMouseOrbit(string displayName, UnityEngine.Object owner, Transform target, float distance, bool playerCanUse)
        {
            const string prefab = "Objects/camera";
            GameObject t = Objects.CreateImmediate("Camera", prefab, null, Vector3.zero, Quaternion.identity, 0);
            // The GameObject name uses target.name, so target must not be null.
            t.name = "CameraMouseOrbit" + target.name;
            CameraMouseOrbit cc = t.AddComponent<CameraMouseOrbit>();
            SetupCamera(cc);
            cc.target = target;
            cc.distance = distance;
            cc.displayName = displayName;
            AddCamera(displayName, owner, cc, true, playerCanUse);
            return cc;
        }

        public static CameraBase CreateRotate(string displayName, UnityEngine.Object owner, Transform target, float distance, bool playerCanUse)
        {
            const string prefab = "Objects/camera";
            GameObject t = Objects.CreateImmediate("Camera", prefab, null, Vector3.zero, Quaternion.identity, 0);
            t.name = "CameraRotate" + target.name;
            CameraRotate cc = t.AddComponent<CameraRotate>();
            SetupCamera(cc);
            cc.target = target;
            // These values are fixed; only the distance comes from the caller.
            cc.idealYAngle = 15f;
            cc.rotateXSpeed = 0.05f;
            cc.autoRotate = true;
            cc.defaultFov = 60f;
            cc.distance = distance;
            cc.originalFov = 60f;
            AddCamera(displayName, owner, cc, true, playerCanUse);
            return cc;
        }

        /// <summary>
        /// create a static camera
        /// </summary>
        /// <param name="displayName">name for the camera</param>
        /// <param name="owner">who owns this camera.</param>
        /// <param name="parent">camera will parent to this transform</param>
        /// <param name="fieldOfView">default fov.</param>
        /// <param name="playerCanUse">can the player use this camera?  some cameras are preset for objects in the game (i.e. a moving e.g. camera.)</param>
        /// <returns>Newly created camera.</returns>
        public static CameraBase CreateStatic(string displayName, UnityEngine.Object owner, Transform parent, int fieldOfView, bool isOrthographic, int orthographicSize, bool playerCanUse)
        {
            const string prefab = "Objects/camera";
            GameObject t = Objects.CreateImmediate("Camera", prefab, null, Vector3.zero, Quaternion.identity, 0);
            if (parent != null)
            {
                t.name = "CameraStatic" + parent.name;
            }
            else
            {
                t.name = "CameraStatic";
            }
            CameraStatic cc = t.AddComponent<CameraStatic>();
            SetupCamera(cc);
            // Parented after creation and then zeroed locally, so the camera sits exactly on the
            // parent; a null parent leaves it at the world origin.
            cc.transform.parent = parent;
            cc.displayName = displayName;
            cc.hasTarget = false;
            cc.camera.fieldOfView = fieldOfView;
            cc.transform.localRotation = Quaternion.identity;
            cc.transform.localPosition = Vector3.zero;
            cc.camera.isOrthoGraphic = isOrthographic;
            cc.camera.orthographicSize = orthographicSize;
            cc.Init();
            AddCamera(displayName, owner, cc, true, playerCanUse);
            return cc;
        }

        public static CameraBase CreateMouse(string displayName, UnityEngine.Object owner, float lookSpeed, float moveSpeed, Vector3 position, Vector3 startLookingAt, bool playerCanUse)
        {
            const string prefab = "Objects/camera";
            GameObject t = Objects.CreateImmediate("Camera", prefab, null, Vector3.zero, Quaternion.identity, 0);
            CameraMouse cc = t.AddComponent<CameraMouse>();
            SetupCamera(cc);
            cc.transform.position = position;
            cc.transform.LookAt(startLookingAt);

            cc.lookSpeed = lookSpeed;
            cc.moveSpeed = moveSpeed;
            AddCamera(displayName, owner, cc, true, playerCanUse);

            return cc;
        }

        /// <summary>
        /// Create a static camera that doesn't use a target - it stays static.
        /// </summary>
        /// <param name="displayName">name for the camera</param>
        /// <param name="owner">who owns this camera.</param>
        /// <param name="parent">camera will parent to this transform</param>
        /// <param name="position">where to position the camera.</param>
        /// <param name="rotation">rotation of the camera.</param>
        /// <param name="fieldOfView">default fov.</param>
        /// <param name="playerCanUse">can the player use this camera?  some cameras are preset for objects in the game (i.e. a moving e.g. camera.)</param>
        /// <returns>Newly created camera.</returns>
        public static CameraBase CreateStatic(string displayName, UnityEngine.Object owner, Transform parent, Vector3 position, Quaternion rotation, int fieldOfView, bool isOrthographic, int orthographicSize, bool playerCanUse)
        {
            const string prefab = "Objects/camera";
            GameObject t = Objects.CreateImmediate("Camera", prefab, null, Vector3.zero, Quaternion.identity, 0);
            if (parent != null)
            {
                t.name = "CameraStatic" + parent.name;
            }
            else
            {
                t.name = "CameraStatic";
            }
            CameraStatic cc = t.AddComponent<CameraStatic>();
            SetupCamera(cc);
            cc.transform.parent = parent;
            cc.displayName = displayName;
            cc.camera.fieldOfView = fieldOfView;
            // World rotation and position are set after parenting, so the given values are kept in
            // world space whatever the parent's transform.
            cc.transform.rotation = rotation;
            cc.transform.position = position;
            cc.hasTarget = false;
            cc.camera.isOrthoGraphic = isOrthographic;
            cc.camera.orthographicSize = orthographicSize;
            cc.Init();
            AddCamera(displayName, owner, cc, true, playerCanUse);
            return cc;
        }

        /// <summary>
        /// Create a static camera that doesn't use a target, with a locked axis.
        /// </summary>
        /// <param name="displayName">name for the camera</param>
        /// <param name="owner">who owns this camera.</param>
        /// <param name="parent">camera will parent to this transform</param>
        /// <param name="position">where to position the camera.</param>
        /// <param name="rotation">rotation of the camera.</param>
        /// <param name="fieldOfView">default fov.</param>
        /// <param name="lockAxis">axis to lock.</param>
        /// <param name="playerCanUse">can the player use this camera?</param>
        /// <returns>Newly created camera.</returns>
        public static CameraBase CreateStatic(string displayName, UnityEngine.Object owner, Transform parent, Vector3 position, Quaternion rotation, int fieldOfView, Vector3 lockAxis, bool isOrthographic, int orthographicSize, bool playerCanUse)
        {
            const string prefab = "Objects/camera";
            GameObject t = Objects.CreateImmediate("Camera", prefab, null, Vector3.zero, Quaternion.identity, 0);
            t.name = "CameraStatic" + (parent != null ? parent.name : "");
            CameraStatic cc = t.AddComponent<CameraStatic>();
            SetupCamera(cc);
            cc.transform.parent = parent;
            cc.camera.fieldOfView = fieldOfView;
            cc.transform.rotation = rotation;
            cc.transform.position = position;
            cc.lockAxis = lockAxis;
            cc.hasTarget = false;
            cc.camera.isOrthoGraphic = isOrthographic;
            cc.camera.orthographicSize = orthographicSize;
            cc.displayName = displayName;
            cc.Init();
            AddCamera(displayName, owner, cc, true, playerCanUse);
            return cc;
        }

        public static CameraBase CreateLookAt(string displayName, UnityEngine.Object owner, Transform target, int groupNumber,
            Vector3 position, bool fieldOfView, int fieldOfViewStart, int fieldOfViewEnd, int fieldOfViewDamping, float maxDistance, float damping,
            float trackingLead, bool playerCanUse)
        {
            const string prefab = "Objects/camera";
            GameObject t = Objects.CreateImmediate("Camera", prefab, null, Vector3.zero, Quaternion.identity, 0);
            t.name = "CameraLookAt" + target.name;
            CameraLookAt cc = t.AddComponent<CameraLookAt>();
            SetupCamera(cc);
            cc.groupNumber = groupNumber;
            // The camera starts at fieldOfViewStart.
            cc.camera.fieldOfView = fieldOfViewStart;
            cc.transform.position = position;
            cc.target = target;
            cc.damping = damping;
            cc.maxDistance = maxDistance;
            cc.hasTarget = false;
            cc.fieldOfView = fieldOfView;
            cc.fieldOfViewEnd = fieldOfViewEnd;
            cc.fieldOfViewStart = fieldOfViewStart;
            cc.fieldOfViewDamping = fieldOfViewDamping;
            // A zero lead turns off rigidbody tracking; otherwise target.rigidbody is used and may
            // be null.
            if (trackingLead != 0)
            {
                cc.TrackingLead = trackingLead;
                cc.TrackRigidbody = target.rigidbody;
            }
            cc.displayName = displayName;
            AddCamera(displayName, owner, cc, true, playerCanUse);
            return cc;
        }

        /// <summary>
        /// CameraLookAt's have no logic, all logic is in the group.  This group will manage the lookat's created based on a group
        /// number so you only need to create one of these groups per cut scene.
        /// </summary>
        /// <param name="displayName">Display name of your group for reference purposes.</param>
        /// <param name="owner">What owns the camera group.</param>
        /// <param name="target">the object of interest for all the cameras.</param>
        /// <param name="groupNumber">The number to know which CameraLookAt's to add to this group.</param>
        /// <param name="minimumCameraTime">How long to wait before switching to the new camera.</param>
        /// <param name="minimumCameraDistance">Smallest distance between two cameras to switch.</param>
        /// <returns>Our new camera.</returns>
        public static CameraBase CreateLookAtGroup(string displayName, UnityEngine.Object owner, Transform target, int groupNumber, float minimumCameraTime, float minimumCameraDistance, bool playerCanUse)
        {
            const string prefab = "Objects/camera";
            GameObject t = new GameObject("CameraLookAtGroup" + groupNumber);
            CameraLookAtGroup c = t.AddComponent<CameraLookAtGroup>();
            c.groupNumber = groupNumber;
            c.minimumCameraTime = minimumCameraTime;
            c.minimumCameraDistance = minimumCameraDistance;
            c.target = target;
            c.displayName = displayName;
            // Gathers only CameraLookAt cameras already registered with this group number, so
            // those must be created before the group; later ones are not added.
            foreach (CameraContainer con in cameraList.Values)
            {
                if (con.Camera.GetType() == typeof(CameraLookAt) && ((CameraLookAt)con.Camera).groupNumber == groupNumber)
                {
                    c.cameras.Add((CameraLookAt)con.Camera);
                }
            }
            AddCamera(displayName, owner, c, true, playerCanUse);
            return c;
        }

        public static CameraBase CreateOrbit(string displayName, UnityEngine.Object owner, Transform target, Vector3 axis, float speed,
            Vector3 orbitFrom, bool lookAt, bool playerCanUse)
        {
            const string prefab = "Objects/camera";
            GameObject t = Objects.CreateImmediate("Camera", prefab, null, Vector3.zero, Quaternion.identity, 0);
            t.name = "CameraOrbit" + target.name;
            CameraOrbit cc = t.AddComponent<CameraOrbit>();
            SetupCamera(cc);
            cc.target = target;
            cc.axis = axis;
            cc.speed = speed;
            cc.transform.position = orbitFrom;
            cc.lookAt = lookAt;
            cc.displayName = displayName;
            AddCamera(displayName, owner, cc, true, playerCanUse);
            return cc;
        }

        /// <summary>
        /// create a follow camera (like in Source or Unreal)
        /// this is used to follow and object around
        /// </summary>
        /// <param name="displayName">Name to call this camera instance</param>
        /// <param name="owner">what owns this camera</param>
        /// <param name="target">thing we are following</param>
        /// <param name="lerpToTarget">does the camera lerp to the target</param>
        /// <param name="lerpTargetDamping"></param>
        /// <param name="distance">distance from object</param>
        /// <param name="height">how high to look down</param>
        /// <param name="heightDamping">how quick to raise height</param>
        /// <param name="lookAtHeight">how high to look at</param>
        /// <param name="parentRigidbody">rigidbody of parent</param>
        /// <param name="freeRotation">is the camera free to rotate?</param>
        /// <param name="rotationSnapTime">how quick to rotate</param>
        /// <param name="distanceSnapTimeIn">how quick to move in</param>
        /// <param name="distanceSnapTimeOut">how quick to move out</param>
        /// <param name="distanceMultiplier">distance to travel out</param>
        /// <param name="fieldOfViewSnapTimeIn">zooming in quickness</param>
        /// <param name="fieldOfViewSnapTimeOut">zoomin out quickness</param>
        /// <param name="fieldOfViewStart"></param>
        /// <param name="fieldOfViewEnd"></param>
        /// <param name="defaultFov"></param>
        /// <param name="playerCanUse">can the player use this camera</param>
        /// <returns></returns>
        public static CameraBase CreateFollow(string displayName, UnityEngine.Object owner, Transform target,
            bool lerpToTarget, float lerpTargetDamping, float distance, float height, float heightDamping, float lookAtHeight,
            Rigidbody parentRigidbody, bool freeRotation, float rotationSnapTime, float distanceSnapTimeIn, float distanceSnapTimeOut,
            float distanceMultiplier, float fieldOfViewSnapTimeIn, float fieldOfViewSnapTimeOut, float fieldOfViewStart, float fieldOfViewEnd, float defaultFov,
            Collider bounds, bool playerCanUse)
        {
            // The short overload already registers the camera using Settings defaults; this one
            // then overwrites them. The fieldOfView snap and start/end arguments are never
            // applied.
            CameraFollow c = (CameraFollow)CreateFollow(displayName, owner, target, parentRigidbody, playerCanUse);
            c.displayName = displayName;
            c.target = target;
            c.lerpToTarget = lerpToTarget;
            c.lerpTargetDamping = lerpTargetDamping;
            c.distance = distance;
            c.height = height;
            c.heightDamping = heightDamping;
            c.LookAtHeight = lookAtHeight;
            c.parentRigidbody = parentRigidbody;
            c.freeRotation = freeRotation;
            c.rotationSnapTime = rotationSnapTime;
            c.distanceSnapTimeIn = distanceSnapTimeIn;
            c.distanceSnapTimeOut = distanceSnapTimeOut;
            c.distanceMultiplier = distanceMultiplier;
            c.camera.fieldOfView = defaultFov;
            c.bounds = bounds;

            return c;
        }

        public static CameraBase CreateLookFrame(string displayName, UnityEngine.Object owner, Transform lookAtTarget,
            Transform frameTarget, float distance, float height, float damping, float rotationDamping, Rigidbody rigidbody,
            float trackingLead, bool playerCanUse)
        {
            const string prefab = "Objects/camera";
            GameObject go = Objects.CreateImmediate("Camera", prefab, null, Vector3.zero, Quaternion.identity, 0);
            go.name = "CameraSmoothLookFrame" + lookAtTarget.name;
            CameraSmoothLookFrame c = go.AddComponent<CameraSmoothLookFrame>();
            SetupCamera(c);
            c.lookAtTarget = lookAtTarget;
            c.target = frameTarget;
            c.distance = distance;
            c.height = height;
            c.damping = damping;
            c.trackRigidbody = rigidbody;
            c.trackingLead = trackingLead;
            c.rotationDamping = rotationDamping;
            AddCamera(displayName, owner, c, true, playerCanUse);
            return c;
        }

        /// <summary>
        /// create a follow camera (like in Source or Unreal)
        /// this is used to follow and object around
        /// </summary>
        /// <param name="displayName">Name to call this camera instance</param>
        /// <param name="owner">what owns this camera</param>
        /// <param name="target">thing we are following</param>
        /// <param name="parentRigidbody">rigidbody of thing we are following</param>
        /// <param name="playerCanUse">can the player use this camera</param>
        /// <returns></returns>
        public static CameraBase CreateFollow(string displayName, UnityEngine.Object owner, Transform target, Rigidbody parentRigidbody, bool playerCanUse)
        {
            const string prefab = "Objects/camera";
            GameObject t = Objects.CreateImmediate("Camera", prefab, null, Vector3.zero, Quaternion.identity, 0);
            t.name = "CameraFollow" + target.name;
            CameraFollow cc = t.AddComponent<CameraFollow>();
            SetupCamera(cc);
            cc.displayName = displayName;
            cc.target = target;
            cc.parentRigidbody = parentRigidbody;
            cc.distance = Settings.Instance.Cameras.distance;
            cc.distanceMultiplier = Settings.Instance.Cameras.distanceMultiplier;
            cc.distanceSnapTimeIn = Settings.Instance.Cameras.distanceSnapTimeIn;
            cc.distanceSnapTimeOut = Settings.Instance.Cameras.distanceSnapTimeOut;
            cc.freeRotation = Settings.Instance.Cameras.freeRotation;
            cc.height = Settings.Instance.Cameras.height;
            cc.heightDamping = Settings.Instance.Cameras.heightDamping;
            cc.lerpTargetDamping = Settings.Instance.Cameras.lerpTargetDamping;
            cc.lerpToTarget = Settings.Instance.Cameras.lerpToTarget;
            cc.LookAtHeight = Settings.Instance.Cameras.lookAtHeight;
            AddCamera(displayName, owner, cc, true, playerCanUse);
            return cc;
        }

        /// <summary>
        /// setup properties for camera viewport size
        /// </summary>
        /// <param name="screenPosition">screenposition in viewport</param>
        /// <returns></returns>
        private static Rect GetRect(ScreenPosition screenPosition)
        {
            // TwoTop starts at y=0, which is the bottom in Unity viewport space, and TwoBottom at
            // y=0.5, the top. Unknown values fall back to full screen.
            switch (screenPosition)
            {
                case ScreenPosition.Full:
                    return new Rect(0f, 0f, 1f, 1f);
                case ScreenPosition.TwoLeft:
                    return new Rect(0f, 0f, .5f, 1f);
                case ScreenPosition.TwoRight:
                    return new Rect(.5f, 0f, .5f, 1f);
                case ScreenPosition.TwoTop:
                    return new Rect(0f, 0f, 1f, .5f);
                case ScreenPosition.TwoBottom:
                    return new Rect(0f, .5f, 1f, .5f);
                default:
                    return new Rect(0f, 0f, 1f, 1f);
            }
        }
        #endregion Methods 
	}
}
