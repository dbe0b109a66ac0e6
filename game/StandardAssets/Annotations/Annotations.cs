using System;

namespace StandardAssets.Annotations
{
	/// <summary>
	/// Marks a reference that must be set.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class NotNullAttribute : Attribute
	{
	}

	/// <summary>
	/// Marks a reference that may stay null.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class CanBeNullAttribute : Attribute
	{
	}

	/// <summary>
	/// Marks a type or member used only through the engine or reflection.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class UsedImplicitlyAttribute : Attribute
	{
	}
}
