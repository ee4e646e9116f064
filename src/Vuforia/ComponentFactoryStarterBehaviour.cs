/*
 * On Awake, uses reflection to collect this runtime type's own instance methods, non-public first
 * and then public. Each method marked with the FactorySetter attribute is bound to this instance
 * as a parameterless Action and called. The one such method shown installs a new
 * VuforiaBehaviourComponentFactory as BehaviourComponentFactory.Instance, so the component factory
 * is set as soon as this component wakes.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;

namespace Vuforia
{
    public class ComponentFactoryStarterBehaviour : MonoBehaviour
    {
        private void Awake()
        {
            var methods = GetType().GetMethods(BindingFlags.Instance |
                                               BindingFlags.NonPublic |
                                               BindingFlags.DeclaredOnly).ToList();
            // DeclaredOnly skips inherited methods, so only methods declared directly on the
            // runtime type are scanned.
            methods.AddRange(GetType().GetMethods(BindingFlags.Instance |
                                                  BindingFlags.Public |
                                                  BindingFlags.DeclaredOnly));

            foreach (MethodInfo method in methods)
            {
                var attributes = method.GetCustomAttributes(true);

                foreach(Attribute attribute in attributes)
                {
                    if (attribute is FactorySetter)
                    {
                        // Binding to Action means a FactorySetter method must take no parameters
                        // and return void.
                        var _method = Delegate.CreateDelegate(typeof(Action),
                                                              this, method) as Action;
                        if (_method != null)
                            _method();
                    }
                }
            }
        }

        [FactorySetter]
        private void SetBehaviourComponentFactory()
        {
            Debug.Log("Setting BehaviourComponentFactory");
            BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
        }
    }
}
