/*
 * Marks methods to run at startup. ExecuteAll scans every type from
 * ReflectionHelper.GetAssemblies, collects public methods that carry the attribute, and invokes
 * them highest Priority first.
 */
using System;
using System.Linq;
using Constructor.Utilities;

namespace Constructor.Attributes
{
	[AttributeUsage(AttributeTargets.Method)]
	public class RunOnStartupAttribute : Attribute
	{
		public virtual int Priority { get; set; }
		
		public static void ExecuteAll()
		{
			var methods = ReflectionHelper.GetAssemblies()
				.SelectMany(assembly => assembly.GetTypes())
				.SelectMany(type => type.GetMethods(), (type, method) => new {	type, method})
				.Select(b => new {
					b,
					attributes = b.method.GetCustomAttributes(typeof(RunOnStartupAttribute), false)
				})
				.Where(b => b.attributes != null && b.attributes.Length > 0)
				.OrderByDescending(b => ((RunOnStartupAttribute)b.attributes[0]).Priority)
				.Select(b => b.b.method);
			foreach (var method in methods)
			{
				// A null target and no arguments mean each marked method must be static and
				// parameterless.
				method.Invoke(null, null);
			}
		}
	}
}
