/*
 * Stand-in for the host's service locator: the registrations the host makes, [ServiceConfiguration]
 * classes found by scanning an assembly, and concrete classes built with their parameterless
 * constructor when nothing is registered.
 */
namespace EPiServer.ServiceLocation {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;

	public enum ServiceInstanceScope { Transient, Singleton }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class ServiceConfigurationAttribute : Attribute {
		public ServiceConfigurationAttribute(Type serviceType) {
			ServiceType = serviceType;
		}

		public Type ServiceType { get; private set; }
		public ServiceInstanceScope Lifecycle { get; set; }
	}

	public class ServiceLocator {
		private readonly Dictionary<Type, List<Func<object>>> _registrations = new Dictionary<Type, List<Func<object>>>();

		public static ServiceLocator Current { get; set; } = new ServiceLocator();

		/// <summary>Registers every [ServiceConfiguration] class of the assembly for its service types.</summary>
		public void RegisterConfigured(Assembly assembly) {
			foreach (var type in assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract)) {
				foreach (ServiceConfigurationAttribute attribute in type.GetCustomAttributes(typeof(ServiceConfigurationAttribute), false)) {
					if (attribute.Lifecycle == ServiceInstanceScope.Singleton) {
						var instance = new Lazy<object>(() => Activator.CreateInstance(type));
						Add(attribute.ServiceType, () => instance.Value);
					} else {
						var t = type;
						Add(attribute.ServiceType, () => Activator.CreateInstance(t));
					}
				}
			}
		}

		public T GetInstance<T>() {
			return (T)GetInstance(typeof(T));
		}

		/// <summary>The last registration wins.</summary>
		public object GetInstance(Type service) {
			List<Func<object>> factories;
			lock (_registrations) {
				_registrations.TryGetValue(service, out factories);
			}
			if (factories != null) {
				return factories[factories.Count - 1]();
			}
			// An unregistered concrete class is built here only through a parameterless
			// constructor, so one whose constructor takes services ends in the exception below;
			// the host's container can also build such classes by resolving their constructor
			// arguments.
			if (service.IsClass && !service.IsAbstract && service.GetConstructor(Type.EmptyTypes) != null) {
				return Activator.CreateInstance(service);
			}
			throw new InvalidOperationException("No service registered for " + service.FullName);
		}

		public IEnumerable<T> GetAllInstances<T>() {
			List<Func<object>> factories;
			lock (_registrations) {
				_registrations.TryGetValue(typeof(T), out factories);
				factories = factories == null ? new List<Func<object>>() : factories.ToList();
			}
			return factories.Select(f => (T)f()).ToList();
		}

		private void Add(Type service, Func<object> factory) {
			lock (_registrations) {
				List<Func<object>> factories;
				if (!_registrations.TryGetValue(service, out factories)) {
					_registrations[service] = factories = new List<Func<object>>();
				}
				factories.Add(factory);
			}
		}
	}

	/// <summary>A service resolved through the locator each time it is read.</summary>
	public struct Injected<T> {
		public T Service {
			get { return ServiceLocator.Current.GetInstance<T>(); }
		}
	}
}
