/*
 * Empty subclass of KeepAliveAbstractBehaviour, and Unity requires a QCARBehaviour on the same
 * GameObject.
 */
using UnityEngine;

namespace Vuforia
{
    [RequireComponent(typeof(QCARBehaviour))]
    public class KeepAliveBehaviour : KeepAliveAbstractBehaviour
    {
    }
}
