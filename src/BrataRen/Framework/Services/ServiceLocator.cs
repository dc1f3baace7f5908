/*
 * Keeps one process-wide registry of services keyed by type and runs their lifecycle. Boot fills
 * the registry and calls Awake on each service as it is added. It then calls Start on all of them
 * and finally an optional configuration callback, whose result decides isBooted. Lookups go
 * through Instance and match the exact registration key type, and Destroy forwards to every
 * service.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BrataRen.Framework.Services
{
    public class ServiceLocator
    {
        public static ServiceLocator _instance;

        /// <summary>
        /// Keys come straight from the Boot dictionary, so a service registered under an interface
        /// type is found only by that interface, not by its concrete type.
        /// </summary>
        readonly Dictionary<Type, IProvider> serviceDict;

        public ServiceLocator()
        {
            serviceDict = new Dictionary<Type, IProvider>();
        }

        public static ServiceLocator Instance
        {
            get { return _instance; }
        }

        public bool isBooted { get; private set; }

        public static bool Boot(Dictionary<Type, IProvider> services, ConfigurationFunction OnReadyToConfigure = null)
        {
            // Once an instance exists, later calls return the first boot's result without
            // registering anything, even if that first boot failed.
            if (_instance != null) return _instance.isBooted;

            // The instance is published before any service wakes, so Awake and Start can reach
            // Instance while isBooted is still false; during Awake, only the services added before
            // the current one are registered.
            _instance = new ServiceLocator();

            // initialize all services.
            foreach (var service in services)
            {
                if (_instance.serviceDict.ContainsKey(service.Key))
                {
                    throw new Exception("Service already loaded for: " + service.Key);
                }

                _instance.serviceDict.Add(service.Key, service.Value);
                service.Value.Awake();
            }

            // Every service has been awakened before any Start runs, so Start can look up any
            // other registered service.
            _instance.StartServices();

            if (OnReadyToConfigure != null)
            {
                _instance.isBooted = OnReadyToConfigure();
            }
            else
            {
                _instance.isBooted = true;
            }

            Debug.Log("[ServiceLocator] Booting up " + (_instance.isBooted ? "completed successfully!" : "failed!"));
            return _instance.isBooted;
        }

        void StartServices()
        {
            foreach (var service in serviceDict)
            {
                service.Value.Start();
            }
        }

        public T GetService<T>()
        {
            Type type = typeof(T);

            if (serviceDict.ContainsKey(type))
            {
                // Casting through object lets the stored IProvider be returned as any T; a T that
                // the service does not implement throws InvalidCastException.
                return (T) (object) serviceDict[type];
            }

            throw new Exception("Service(" + type.Name + ") not ready.");
        }

        public IProvider GetService(Type serviceType)
        {
            if (serviceDict.ContainsKey(serviceType))
            {
                return serviceDict[serviceType];
            }

            throw new Exception("Service(" + serviceType.Name + ") not ready.");
        }

        public bool HasService<T>()
        {
            return serviceDict.ContainsKey(typeof(T));
        }

        public bool HasService(Type type)
        {
            return serviceDict.ContainsKey(type);
        }

        /// <summary>
        /// Leaves the registry and the static instance in place, so a Boot call after Destroy
        /// returns the old result instead of booting again.
        /// </summary>
        public void Destroy()
        {
            foreach (var service in serviceDict)
            {
                service.Value.Destroy();
            }
        }
    }
}
