using System.ComponentModel;
using System.Reflection;

namespace ZalroTo.CardReader.Core.Helpers;

/// <summary>
/// Provides text-to-enum-value resolution using the <see cref="DescriptionAttribute"/> on enum members.
/// Supports both the human-readable description (e.g. "My Vehicle Registration No")
/// and the raw member name (e.g. "VehicleRegistrationNumber") as lookup keys.
/// </summary>
internal static class EnumHelper
{
    /// <summary>
    /// Converts a text description (e.g. "My Vehicle Registration No") or a member name
    /// back to the corresponding enum value, ignoring case.
    /// </summary>
    /// <typeparam name="T">The enum type to search.</typeparam>
    /// <param name="description">The text label shown on the enum member's <see cref="DescriptionAttribute"/>, or its name.</param>
    /// <returns>The matching enum value, or <c>default(T)</c> if no member has that description or name.</returns>
    public static T? GetEnumValueByDescription<T>(this string description) where T : Enum
    {
        return TryGetEnumValueByDescription<T>(description, out var result, StringComparison.OrdinalIgnoreCase) ? result : default;
    }

    /// <summary>
    /// Returns the <see cref="DescriptionAttribute"/> text of the enum member.
    /// Falls back to the raw member name when no description is present.
    /// </summary>
    /// <param name="enumValue">The enum value to look up.</param>
    /// <returns>The descriptive text, or the member name if no description attribute exists.</returns>
    public static string GetEnumDescription(this Enum enumValue)
    {
        ArgumentNullException.ThrowIfNull(enumValue);

        FieldInfo? field = enumValue.GetType().GetField(enumValue.ToString());
        if (field != null)
        {
            if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute))
                is DescriptionAttribute attribute)
            {
                return attribute.Description;
            }
        }

        // Fallback to the raw enum name
        return enumValue.ToString();
    }

    /// <summary>
    /// Tries to find an enum value whose <see cref="DescriptionAttribute"/> matches
    /// the provided text, with a configurable string comparison.
    /// Also tries matching on the raw enum member name with the same comparison as fallback.
    /// </summary>
    /// <typeparam name="T">The enum type to search.</typeparam>
    /// <param name="description">The text description to match (e.g. "My Vehicle Registration No").</param>
    /// <param name="value">When successful, contains the matching enum value; otherwise default.</param>
    /// <param name="comparison">String comparison rule; defaults to <see cref="StringComparison.OrdinalIgnoreCase"/>.</param>
    /// <returns><c>true</c> if a match was found; <c>false</c> otherwise.</returns>
    public static bool TryGetEnumValueByDescription<T>(
        this string description,
        out T? value,
        StringComparison comparison = StringComparison.OrdinalIgnoreCase)
        where T : Enum
    {
        ArgumentNullException.ThrowIfNull(description);

        foreach (var enumMember in Enum.GetValues(typeof(T)).Cast<T>())
        {
            // Match against the DescriptionAttribute text (the primary match)
            if (string.Equals(enumMember.GetEnumDescription(), description, comparison) ||
                // Fallback: match against the raw member name
                string.Equals(enumMember.ToString(), description, comparison))
            {
                value = enumMember;
                return true;
            }
        }

        value = default;
        return false;
    }


    /// <summary>
    /// Tries to find an enum value whose description exactly matches the given text.
    /// </summary>
    public static bool TryGetEnumValueByDescription<T>(string description, out T? value) where T : Enum
    {
        foreach (var field in typeof(T).GetFields())
        {
            //Get DescriptionAttribute from current member (value or enum type)
            if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute &&
                attribute.Description == description)
            {
                if (field.GetValue(null) is T enumValue)
                {
                    value = enumValue;
                    return true;
                }
            }
        }

        value = default;
        return false;
    }
}
