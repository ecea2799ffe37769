/*
 * Concrete pools for each tile kind; each passes itself as the singleton type, and closing the
 * generics lets Unity attach them as components.
 */
using UnityEngine;

[System.Serializable]
public class EmptyFieldPool : ObjectPool<EmptyFieldPool, EmptyFieldReusable> { }

[System.Serializable]
public class HintPool : ObjectPool<HintPool, HintReusable> { }

[System.Serializable]
public class MovablePool : ObjectPool<MovablePool, MovableReusable> { }

[System.Serializable]
public class TeleportFieldPool : ObjectPool<TeleportFieldPool, TeleportFieldReusable> { }

[System.Serializable]
public class WallFieldPool : ObjectPool<WallFieldPool, WallFieldReusable> { }
