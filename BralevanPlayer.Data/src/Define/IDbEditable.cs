/*
 * Contract for editable definitions: a field mapping and a validation check for each field's
 * value.
 */
using System.Collections.Generic;

namespace Bralevan.Player.Data.Define
{
	public interface IDbEditable<T> where T : struct
	{
        Dictionary<T, T> EditableFields();
        bool Validate(T e, object value);
	}
}
