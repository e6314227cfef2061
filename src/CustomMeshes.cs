/*
 * Shared types: an item effect choice and a mesh-creation callback.
 */
using UnityEngine;

public enum ItemEffect { Pulsing, Fade, None }

public delegate void CreateMesh(GameObject mesh, string folderPatch);
