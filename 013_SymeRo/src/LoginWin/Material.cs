/*
 * Holds one material record as a plain mutable object: nineteen private fields, each exposed by a
 * public property that reads or writes it directly with no validation, conversion or change
 * notification. No property depends on another, so callers may set them in any order. A new
 * instance starts with every string null and both numeric values zero.
 */
using System;
using System.Runtime.CompilerServices;

namespace SymeRo.LoginWin
{
public class Material
{
int _id;
string _type;
string _code;
string _intKey;
string _name;
string _schoolId;
string _remark;
/// <summary>
/// _sordId is the only double, and _id the only int; every other value is a string, so moving it to
/// or from a string property needs an explicit conversion.
/// </summary>
double _sordId;
string _createUser;
/// <summary>
/// _createTime and _modifyTime are plain strings; the class never parses or checks their format, so
/// any text, including null or an empty string, is kept exactly as given.
/// </summary>
string _createTime;
string _modifyUser;
string _modifyTime;
string _expand1;
string _expand2;
string _expand3;
string _expand4;
string _expand5;
string _addUserName;
string _editUserName;
/// <summary>
/// Every accessor carries NoInlining, so the JIT keeps each get and set as a separate call rather
/// than folding it into the caller; this affects only how calls run, not what is stored. The name
/// id is lower-case, unlike the other properties, and must be matched as written.
/// </summary>
public int id { [MethodImpl(MethodImplOptions.NoInlining)] get { return _id; } [MethodImpl(MethodImplOptions.NoInlining)] set { _id = value; } }
public string Type { [MethodImpl(MethodImplOptions.NoInlining)] get { return _type; } [MethodImpl(MethodImplOptions.NoInlining)] set { _type = value; } }
public string Code { [MethodImpl(MethodImplOptions.NoInlining)] get { return _code; } [MethodImpl(MethodImplOptions.NoInlining)] set { _code = value; } }
public string IntKey { [MethodImpl(MethodImplOptions.NoInlining)] get { return _intKey; } [MethodImpl(MethodImplOptions.NoInlining)] set { _intKey = value; } }
public string Name { [MethodImpl(MethodImplOptions.NoInlining)] get { return _name; } [MethodImpl(MethodImplOptions.NoInlining)] set { _name = value; } }
public string SchoolID { [MethodImpl(MethodImplOptions.NoInlining)] get { return _schoolId; } [MethodImpl(MethodImplOptions.NoInlining)] set { _schoolId = value; } }
public string Remark { [MethodImpl(MethodImplOptions.NoInlining)] get { return _remark; } [MethodImpl(MethodImplOptions.NoInlining)] set { _remark = value; } }
public double SordID { [MethodImpl(MethodImplOptions.NoInlining)] get { return _sordId; } [MethodImpl(MethodImplOptions.NoInlining)] set { _sordId = value; } }
public string CreateUser { [MethodImpl(MethodImplOptions.NoInlining)] get { return _createUser; } [MethodImpl(MethodImplOptions.NoInlining)] set { _createUser = value; } }
public string CreateTime { [MethodImpl(MethodImplOptions.NoInlining)] get { return _createTime; } [MethodImpl(MethodImplOptions.NoInlining)] set { _createTime = value; } }
public string ModifyUser { [MethodImpl(MethodImplOptions.NoInlining)] get { return _modifyUser; } [MethodImpl(MethodImplOptions.NoInlining)] set { _modifyUser = value; } }
public string ModifyTime { [MethodImpl(MethodImplOptions.NoInlining)] get { return _modifyTime; } [MethodImpl(MethodImplOptions.NoInlining)] set { _modifyTime = value; } }
public string Expand1 { [MethodImpl(MethodImplOptions.NoInlining)] get { return _expand1; } [MethodImpl(MethodImplOptions.NoInlining)] set { _expand1 = value; } }
public string Expand2 { [MethodImpl(MethodImplOptions.NoInlining)] get { return _expand2; } [MethodImpl(MethodImplOptions.NoInlining)] set { _expand2 = value; } }
public string Expand3 { [MethodImpl(MethodImplOptions.NoInlining)] get { return _expand3; } [MethodImpl(MethodImplOptions.NoInlining)] set { _expand3 = value; } }
public string Expand4 { [MethodImpl(MethodImplOptions.NoInlining)] get { return _expand4; } [MethodImpl(MethodImplOptions.NoInlining)] set { _expand4 = value; } }
public string Expand5 { [MethodImpl(MethodImplOptions.NoInlining)] get { return _expand5; } [MethodImpl(MethodImplOptions.NoInlining)] set { _expand5 = value; } }
public string AddUserName { [MethodImpl(MethodImplOptions.NoInlining)] get { return _addUserName; } [MethodImpl(MethodImplOptions.NoInlining)] set { _addUserName = value; } }
public string EditUserName { [MethodImpl(MethodImplOptions.NoInlining)] get { return _editUserName; } [MethodImpl(MethodImplOptions.NoInlining)] set { _editUserName = value; } }
/// <summary>
/// The empty constructor assigns nothing, so all fields keep their defaults until a setter runs.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)] public Material() { }
}
}
