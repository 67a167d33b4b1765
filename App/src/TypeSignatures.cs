/*
 * Translates between Type objects and a stack of modifiers, where 0 is pointer, 1 is by-ref and 2
 * is array with a rank. GetTypeSpecifiers reads them from a Type and ParseTypeSpecifiers from a
 * type-name suffix. Both add the outermost modifier first. ApplyTypeSpecifiers rebuilds a type
 * from a base type, so Pop must yield the most recently added entry for a round trip to reproduce
 * the original.
 */
using System;

internal static class TypeSignatures
{
    /// <summary>
    /// Strips every by-ref, array and pointer level, so int[]*&amp; becomes int.
    /// </summary>
    public static Type GetUnderlyingType(Type type)
    {
        if (type.IsByRef || type.IsArray || type.IsPointer)
            return GetUnderlyingType(type.GetElementType());
        return type;
    }

    /// <summary>
    /// Removes only one non-array level: int*&amp; becomes int*, while int[] stays as it is.
    /// </summary>
    public static Type StripElementType(Type type)
    {
        if (type.HasElementType && !type.IsArray)
            type = type.GetElementType();
        return type;
    }

    /// <summary>
    /// For int[]&amp;, this adds by-ref and then array of rank 1, and stops at int.
    /// </summary>
    public static SpecifierStack<TypeSpecifier> GetTypeSpecifiers(Type type)
    {
        SpecifierStack<TypeSpecifier> arr = new SpecifierStack<TypeSpecifier>();
        Type currType = type;
        while (true)
        {
            if (currType.IsArray)
            {
                arr.Add(new TypeSpecifier()
                {
                    Type = 2,
                    Rank = currType.GetArrayRank()
                });
            }
            else if (currType.IsByRef)
            {
                arr.Add(new TypeSpecifier()
                {
                    Type = 1
                });
            }
            else
            {
                if (!currType.IsPointer)
                    break;
                arr.Add(new TypeSpecifier()
                {
                    Type = 0
                });
            }
            currType = currType.GetElementType();
        }
        return arr;
    }

    /// <summary>
    /// "int*[]" yields array rank 1 and then pointer, leaving "int". "int[,,]" counts two commas
    /// back to '[' and gives rank 3.
    /// </summary>
    public static SpecifierStack<TypeSpecifier> ParseTypeSpecifiers(string format)
    {
        string elementFormat = format;
        int num;
        SpecifierStack<TypeSpecifier> arr = new SpecifierStack<TypeSpecifier>();
        while (true)
        {
            if (elementFormat.EndsWith("&", StringComparison.Ordinal))
            {
                arr.Add(new TypeSpecifier()
                {
                    Type = 1
                });
                elementFormat = elementFormat.Substring(0,
                  elementFormat.Length - 1);
            }
            else if (elementFormat.EndsWith("*",
              StringComparison.Ordinal))
            {
                arr.Add(new TypeSpecifier()
                {
                    Type = 0
                });
                elementFormat = elementFormat.Substring(0,
                  elementFormat.Length - 1);
            }
            else if (elementFormat.EndsWith("[]",
              StringComparison.Ordinal))
            {
                arr.Add(new TypeSpecifier()
                {
                    Type = 2,
                    Rank = 1
                });
                elementFormat = elementFormat.Substring(0,
                  elementFormat.Length - 2);
            }
            else
            {
                if (!elementFormat.EndsWith("]",
                  StringComparison.Ordinal))
                    break;
                int rank = 1;
                int lastLeftBracketIndex = -1;
                for (num = elementFormat.Length - 2; num >= 0;
                  num--)
                {
                    switch (elementFormat[num])
                    {
                        case ',':
                            rank++;
                            break;
                        case '[':
                            lastLeftBracketIndex = num;
                            num = -1;
                            break;
                        default:
                            // Any character other than ',' between the brackets throws, so
                            // "int[5]" or a generic "[T]" suffix is rejected.
                            throw new InvalidOperationException("错误的类型格式：左中括号不能出现在右中括号左边。");
                    }
                }
                if (lastLeftBracketIndex < 0)
                {
                    throw new InvalidOperationException("错误的类型格式：右中括号前没有左中括号。");
                }
                elementFormat = elementFormat.Substring(0,
                  lastLeftBracketIndex);
                arr.Add(new TypeSpecifier()
                {
                    Type = 2,
                    Rank = rank
                });
            }
        }
        return arr;
    }

    public static Type ApplyTypeSpecifiers(Type type, SpecifierStack<TypeSpecifier> eles)
    {
        Type cloneType = type;
        while (eles.Count > 0)
        {
            TypeSpecifier ele = eles.Pop();
            switch (ele.Type)
            {
                case 0:
                    cloneType = cloneType.MakePointerType();
                    break;
                case 1:
                    cloneType = cloneType.MakeByRefType();
                    break;
                case 2:
                    // MakeArrayType(1) would build a multi-dimensional rank-1 array, not T[], so
                    // rank 1 uses the parameterless form. This also means a T[*] read by
                    // GetTypeSpecifiers comes back as T[].
                    if (ele.Rank == 1)
                    {
                        cloneType = cloneType.MakeArrayType();
                    }
                    else
                    {
                        cloneType = cloneType.MakeArrayType(ele.Rank);
                    }
                    break;
            }
        }
        return cloneType;
    }
}
