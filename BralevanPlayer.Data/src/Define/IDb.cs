/*
 * Declares the non-generic contract a table definition offers: SQL text that creates the table and
 * its indices, select and from clauses with optional aliases, and metadata for each field. Fields
 * are passed as object, so callers do not need the field enum's type.
 */
using System.Collections;
using System.Collections.Generic;

namespace Bralevan.Player.Data.Define
{
    public enum DataType
    {
        Text, Integer, Boolean
    }

    public enum JoinType
    {
        Left, Inner
    }

    public interface IDb
    {
        string Define(IList<object> exclude);
        string Define();
        string DefineIndices();

        bool IsNullable(object e);
        bool IsSearchable(object e);
        DataType Type(object e);

        bool IsModifiedFieldExists();

        string AdditionalSql();

        string Table();
        string Table(string alias);

        string SelectAll();
        string SelectAll(string alias);
        string Select(params string[] select);

        string From();
        string From(string alias);

        System.Type FieldType();
        IList Fields();
    }
}
