/*
 * Maps key values sent by a USB board to teaching-tool actions and keeps that mapping in
 * ShortCut.json under the temp folder. The single instance is built on the first GetInstance call.
 * If the file does not exist, it writes default sections to it; in every case it then reads all
 * four lists back from the file and tries each stored PID/VID pair until the device opens.
 * ExcuteShortCut takes a key value and finds the first ShortCutValueInfo that lists it. It then
 * looks up the ShortCut with the same name and, unless that entry's curCommand is customCommand or
 * OtherToolCommand, drives the page, pen, roam and window singletons. The two classes at the end
 * are the shapes stored in the file's ShortCutValue and ShortCut sections.
 */
using Calibration;
using DrawView_CommonLib;
using SymeRo.TeachingModel;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;

namespace SymeRo
{
    /// <summary>
    /// Singleton with a private constructor, so reading the file and opening the device happen
    /// once, during construction. After that, callers only use ExcuteShortCut; every other member
    /// of this class runs from the constructor.
    /// </summary>
    public class ShortCutCommand
    {
        /// <summary>
        /// Stays null until a constructor run completes. If the constructor throws (bad file,
        /// unreadable path), it stays null and the next GetInstance call tries again from scratch.
        /// </summary>
        private static ShortCutCommand instance=null;
        /// <summary>
        /// Lock object for the second null check in GetInstance, so two threads racing on the first
        /// call build only one instance.
        /// </summary>
        private static readonly object _lock = new object();
        /// <summary>
        /// Device handle used by OpenDevice; its DeviceOpened flag is what ends the PID/VID loop.
        /// </summary>
        private AccessUSB tAccessUSB;
        /// <summary>
        /// Full path of ShortCut.json, fixed once in the constructor and shared by ReadJsonData and
        /// SaveJsonData.
        /// </summary>
        private string datapath;

        /// <summary>
        /// The file's top-level array of sections. SaveJsonData rebuilds it from the four lists,
        /// and ReadJsonData fills it from the file.
        /// </summary>
        private List<JsonData> dataList;

        /// <summary>
        /// Key value table searched by ExcuteShortCut. After loading from the file, its numbers are
        /// Int64 values, not Int32.
        /// </summary>
        private List<ShortCutValueInfo> shortCutValueList;

        /// <summary>
        /// Vendor/product id pairs, tried in list order by OpenDevice.
        /// </summary>
        private List<PIDVID> pidvidList;

        /// <summary>
        /// Per-button command settings. ExcuteShortCut finds an entry by shortCutName and reads its
        /// curCommand.
        /// </summary>
        private List<ShortCut> shortCutList;

        /// <summary>
        /// Text entries for the customCommand choice. SetCustomShortCut seeds them, and they
        /// round-trip through the CustomShortCut section of the file.
        /// </summary>
        private List<string> customShortCutList;

        /// <summary>One section of ShortCut.json: which list it holds, and the list.</summary>
        private class JsonData
        {
            /// <summary>
            /// ReadJsonData picks the target list from this value. A section whose type it does not
            /// test for is read but ignored.
            /// </summary>
            public EnumJsonDataType type { get; set; }
            /// <summary>
            /// Typed as object. On save it holds one of the four typed lists, but on load Json.NET
            /// fills it with a parsed JSON token. That is why ReadJsonData turns it back into text
            /// and deserializes it a second time.
            /// </summary>
            public object data { get; set; }
        }

        /// <summary>
        /// The order of steps matters. Defaults are written only when the file is missing, the file
        /// is then read in every case so the lists always come from disk, and OpenDevice runs last
        /// because it iterates pidvidList, which only ReadJsonData sets on later runs.
        /// </summary>
        private ShortCutCommand()
        {
            tAccessUSB = new AccessUSB();
            // Built by plain concatenation, so s_TempFilePath must already end with a directory
            // separator. Without one, the file name is glued onto the folder name and the file
            // lands beside the folder.
            datapath = $"{CommonVariable.s_TempFilePath}ShortCut.json";
            // Defaults apply only when the file is absent. Once it exists, the stored values win
            // and edits to the Set* methods below do not reach it.
            if (!File.Exists(datapath))
            {
                // All four lists must be seeded before SaveJsonData. A null list would be written
                // as a null section, and ReadJsonData would then call ToString on a null data
                // value.
                SetShortCutValueInfo();
                SetPIDVIDInfo();
                SetShortCutInfo();
                SetCustomShortCut();
                SaveJsonData();
            }
            // Runs even straight after the save. This replaces the in-memory defaults with their
            // deserialized copies, which is what turns the key values from int into long.
            ReadJsonData();
            // Opening is attempted once per instance. ExcuteShortCut does not look at the device
            // state, so key handling works whether or not a device opened here.
            OpenDevice();
        }

        /// <summary>
        /// Double-checked locking. The outer check skips the lock once the instance exists; the
        /// inner check stops a thread that waited on the lock from building a second instance.
        /// </summary>
        public static ShortCutCommand GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    // A thread that was blocked on the lock finds the instance the first thread
                    // created and returns it instead of constructing another.
                    if (instance == null)
                        instance = new ShortCutCommand();
                }
            }

            // Returns the same object on every call after the first successful construction.
            return instance;
        }

        /// <summary>
        ///根据json文件中的pid和vid数据打开设备
        /// </summary>
        private void OpenDevice()
        {
            // Pairs are tried in list order and the first one that opens wins. If none opens, the
            // loop ends with the device closed and no error is raised by this loop. The file must
            // contain a PidVid section, because a null pidvidList makes this foreach throw
            // NullReferenceException.
            foreach (var item in pidvidList)
            {
                if (!tAccessUSB.DeviceOpened)
                {
                    tAccessUSB.OpenDevice(item.VID, item.PID);
                }

                // Checked after each open attempt, so the loop stops at the pair that just
                // succeeded and later pairs are never tried.
                if (tAccessUSB.DeviceOpened)
                    break;
            }
        }

        /// <summary>
        /// 读取json文件中的数据
        /// </summary>
        private void ReadJsonData()
        {
            string str = "";
            // Reads the whole file at once. A missing, locked or unreadable file throws out of the
            // constructor, so GetInstance fails and the instance stays null.
            str = File.ReadAllText(datapath);
            // First pass: this only splits the file into typed sections, and each section's data
            // is still a raw JSON token. Text that is not a JSON array of sections makes Json.NET
            // throw out of the constructor.
            dataList = JsonConvert.DeserializeObject<List<JsonData>>(str);

            // Each recognised section overwrites its list, so if a type appears twice, the later
            // section wins. A type missing from the file leaves its field untouched, which is null
            // when the file already existed at startup.
            foreach (var item in dataList)
            {
                if (item.type == EnumJsonDataType.ShortCutValue)
                {
                    // Second pass: data.ToString() gives the section back as JSON text, which is
                    // then read into the typed list. Numbers inside shortCutValues come back as
                    // Int64 because ArrayList elements are untyped, and Json.NET reads integers as
                    // Int64.
                    shortCutValueList = JsonConvert.DeserializeObject<List<ShortCutValueInfo>>(item.data.ToString());
                }
                else if (item.type == EnumJsonDataType.PidVid)
                {
                    // The PidVid section is what OpenDevice iterates right after this method
                    // returns.
                    pidvidList = JsonConvert.DeserializeObject<List<PIDVID>>(item.data.ToString());
                }
                else if (item.type == EnumJsonDataType.ShortCut)
                {
                    // ShortCut entries must carry the same names as the value table, since
                    // ExcuteShortCut joins the two lists on shortCutName.
                    shortCutList = JsonConvert.DeserializeObject<List<ShortCut>>(item.data.ToString());
                }
                else if (item.type == EnumJsonDataType.CustomShortCut)
                {
                    customShortCutList = JsonConvert.DeserializeObject<List<string>>(item.data.ToString());
                }
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private void SaveJsonData()
        {
            // Reuses the existing list object when there is one, clearing it first so that
            // sections are never appended twice.
            if (dataList == null)
                dataList = new List<JsonData>();
            else
                dataList.Clear();
            // Sections are written in a fixed order: ShortCutValue, PidVid, ShortCut,
            // CustomShortCut. ReadJsonData selects by type, not position, so this order only
            // affects how the file looks.
            dataList.Add(new JsonData()
            {
                type = EnumJsonDataType.ShortCutValue,
                data = shortCutValueList
            });

            dataList.Add(new JsonData()
            {
                type = EnumJsonDataType.PidVid,
                data = pidvidList
            });

            dataList.Add(new JsonData()
            {
                type = EnumJsonDataType.ShortCut,
                data = shortCutList
            });

            dataList.Add(new JsonData()
            {
                type = EnumJsonDataType.CustomShortCut,
                data = customShortCutList
            });

            // data holds the live lists, so the JSON reflects their contents at the moment of this
            // call.
            string convertString = JsonConvert.SerializeObject(dataList);
            // Whole-file rewrite: the previous contents are replaced, not merged, so any section
            // not among the four above is lost.
            File.WriteAllText(datapath, convertString);
        }

        /// <summary>
        /// 设置快捷键对应的键值
        /// </summary>
        private void SetShortCutValueInfo()
        {
            // Default key table with one value per button. shortCutValues is an ArrayList so that
            // one button can answer to several values. ExcuteShortCut matches with Contains and
            // stops at the first entry that matches, so if two entries shared a value, only the
            // earlier one in this list would ever fire. Values written here are boxed ints until
            // the file round trip turns them into longs.
            shortCutValueList = new List<ShortCutValueInfo>()
            {
                new ShortCutValueInfo()
                {
                    // Every name in this table needs a matching ShortCut entry in SetShortCutInfo.
                    // ExcuteShortCut looks that entry up by name and reads its curCommand without
                    // a null check.
                    shortCutName=EnumShortCutName.Resource,
                    shortCutValues=new ArrayList(){ 4025 }
                },
                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.Roam,
                    shortCutValues=new ArrayList(){ 4026 }
                },
                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.UnRoam,
                    shortCutValues=new ArrayList(){ 4027 }
                },
                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.ZommOut,
                    shortCutValues=new ArrayList(){ 4028 }
                },
                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.ZommIn,
                    shortCutValues=new ArrayList(){ 4029 }
                },
                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.WhiteBoard,
                    shortCutValues=new ArrayList(){ 4034 }
                },
                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.BlackBoard,
                    shortCutValues=new ArrayList(){ 4033 }
                },
                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.GreenBoard,
                    shortCutValues=new ArrayList(){ 4032 }
                },
                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.Previous,
                    shortCutValues=new ArrayList(){ 4031 }
                },
                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.Next,
                    shortCutValues=new ArrayList(){ 4030 }
                },
                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.DeskTop,
                    shortCutValues=new ArrayList(){ 4035 }
                },
                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.Pencile,
                    shortCutValues=new ArrayList(){ 4037 }
                },
                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.Brush,
                    shortCutValues=new ArrayList(){ 4039 }
                },
                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.Fluor,
                    shortCutValues=new ArrayList(){ 4040 }
                },
                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.Eraser,
                    shortCutValues=new ArrayList(){ 4036 }
                },
                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.KeyBoard,
                    shortCutValues=new ArrayList(){ 4045 }
                },
                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.RightClick_Pause,
                    shortCutValues=new ArrayList(){ 4024 }
                },
                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.Calibration,
                    shortCutValues=new ArrayList(){ 4023 }
                },
                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.RowPen,
                    shortCutValues=new ArrayList(){ 4038 }
                },

                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.BlackColor,
                    shortCutValues=new ArrayList(){ 4041 }
                },
                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.BlueColor,
                    shortCutValues=new ArrayList(){ 4042 }
                },
                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.NarrowLine,
                    shortCutValues=new ArrayList(){ 4043 }
                },
                new ShortCutValueInfo()
                {
                    shortCutName=EnumShortCutName.WideLine,
                    shortCutValues=new ArrayList(){ 4044 }
                },
            };
        }
        /// <summary>
        /// 设置对应的pid和vid信息
        /// </summary>
        private void SetPIDVIDInfo()
        {
            // Default device id list with a single pair. OpenDevice walks every pair in this list,
            // so extra pairs in the file's PidVid section are tried in turn until one opens.
            pidvidList = new List<PIDVID>()
            {
                new PIDVID()
                {
                    PID=8,
                    VID=5119
                }
            };
        }
        /// <summary>
        /// 设置快捷键对应执行的操作
        /// </summary>
        private void SetShortCutInfo()
        {
            // Default command settings. Every button lists its own command plus customCommand and
            // OtherToolCommand, and starts with its own command as curCommand. ExcuteShortCut runs
            // the button's built-in action for any curCommand other than customCommand or
            // OtherToolCommand; it never compares curCommand with the button's own command.
            shortCutList = new List<ShortCut>()
            {
                new ShortCut()
                {
                    // shortCurCommand is the list of allowed choices for the button, and
                    // curCommand is the one in effect; nothing here checks that the second is one
                    // of the first.
                    shortCutName=EnumShortCutName.Resource,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.ResourceCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand },
                    curCommand=EnumShortCutCommand.ResourceCommand
                },
                new ShortCut()
                {
                    shortCutName=EnumShortCutName.Roam,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.RoamCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand },
                    curCommand=EnumShortCutCommand.RoamCommand
                },
                new ShortCut()
                {
                    shortCutName=EnumShortCutName.UnRoam,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.UnRoamCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand },
                    curCommand=EnumShortCutCommand.UnRoamCommand
                },
                new ShortCut()
                {
                    shortCutName=EnumShortCutName.ZommOut,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.ZommOutCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand },
                    curCommand=EnumShortCutCommand.ZommOutCommand
                },
                new ShortCut()
                {
                    shortCutName=EnumShortCutName.ZommIn,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.ZommInCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand },
                    curCommand=EnumShortCutCommand.ZommInCommand
                },
                new ShortCut()
                {
                    shortCutName=EnumShortCutName.WhiteBoard,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.WhiteBoardCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand },
                    curCommand=EnumShortCutCommand.WhiteBoardCommand
                },
                new ShortCut()
                {
                    shortCutName=EnumShortCutName.BlackBoard,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.BlackBoardCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand },
                    curCommand=EnumShortCutCommand.BlackBoardCommand
                },
                new ShortCut()
                {
                    shortCutName=EnumShortCutName.GreenBoard,
                     shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.GreenBoardCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand },
                    curCommand=EnumShortCutCommand.GreenBoardCommand
                },
                new ShortCut()
                {
                    shortCutName=EnumShortCutName.Previous,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.PreviousCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand },
                    curCommand=EnumShortCutCommand.PreviousCommand
                },
                new ShortCut()
                {
                    shortCutName=EnumShortCutName.Next,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.NextCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand },
                    curCommand=EnumShortCutCommand.NextCommand
                },
                new ShortCut()
                {
                    shortCutName=EnumShortCutName.DeskTop,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.DeskTopCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand },
                    curCommand=EnumShortCutCommand.DeskTopCommand
                },
                new ShortCut()
                {
                    shortCutName=EnumShortCutName.Pencile,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.PencileCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand },
                    curCommand=EnumShortCutCommand.PencileCommand
                },
                new ShortCut()
                {
                    shortCutName=EnumShortCutName.Brush,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.BrushCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand },
                    curCommand=EnumShortCutCommand.BrushCommand
                },
                new ShortCut()
                {
                    shortCutName=EnumShortCutName.Fluor,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.FluorCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand },
                    curCommand=EnumShortCutCommand.FluorCommand
                },
                new ShortCut()
                {
                    shortCutName=EnumShortCutName.Eraser,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.EraserCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand },
                    curCommand=EnumShortCutCommand.EraserCommand
                },
                new ShortCut()
                {
                    shortCutName=EnumShortCutName.KeyBoard,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.KeyBoardCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand },
                    curCommand=EnumShortCutCommand.KeyBoardCommand
                },
                new ShortCut()
                {
                    shortCutName=EnumShortCutName.RightClick_Pause,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.RightClickCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand },
                    curCommand=EnumShortCutCommand.RightClickCommand
                },
                new ShortCut()
                {
                    shortCutName=EnumShortCutName.Calibration,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.CalibrationCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand },
                    curCommand=EnumShortCutCommand.CalibrationCommand
                },
                new ShortCut()
                {
                    shortCutName=EnumShortCutName.RowPen,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.RowPenCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand },
                    curCommand=EnumShortCutCommand.RowPenCommand
                },
                  new ShortCut()
                {
                    shortCutName=EnumShortCutName.BlackColor,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.BlackColorCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand },
                    curCommand=EnumShortCutCommand.BlackColorCommand
                },
                new ShortCut()
                {
                    shortCutName=EnumShortCutName.BlueColor,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.BlueColorCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand },
                    curCommand=EnumShortCutCommand.BlueColorCommand
                },
                new ShortCut()
                {
                    shortCutName=EnumShortCutName.NarrowLine,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.NarrowLineCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand  },
                    curCommand=EnumShortCutCommand.NarrowLineCommand
                },
                new ShortCut()
                {
                    shortCutName=EnumShortCutName.WideLine,
                    shortCurCommand=new List<EnumShortCutCommand>(){EnumShortCutCommand.WideLineCommand,EnumShortCutCommand.customCommand,EnumShortCutCommand.OtherToolCommand  },
                    curCommand=EnumShortCutCommand.WideLineCommand
                }
            };
        }
        /// <summary>
        /// 设置customCommand的数据
        /// </summary>
        private void SetCustomShortCut()
        {
            // Default contents of the CustomShortCut section: a single text entry, so the section
            // is written as a list rather than null on the first save.
            customShortCutList = new List<string>()
            {
                "未添加操作"
            };
        }

        /// <summary>
        /// 根据键值执行对应的操作
        /// </summary>
        /// <param name="value"></param>
        public void ExcuteShortCut(int value)
        {
            ///通过循环遍历shortCutValueJson对每一个值进行匹配，如何value与json文件中value相等则获取对应的快捷键的name
            ///通过快捷键名字，获取对应的操作，然后执行操作
            foreach (var item in shortCutValueList)
            {
                // Both forms are needed because ArrayList.Contains compares with Equals, and a
                // boxed int never equals a boxed long. Entries read from the file hold longs;
                // entries built in code hold ints. Example: value 4026 fails Contains(4026) on the
                // loaded list but passes Contains(4026L), which selects the Roam entry.
                if(item.shortCutValues.Contains(value)|| item.shortCutValues.Contains((long)value))
                {
                    EnumShortCutName shortName = item.shortCutName;
                    // The entry is looked up again on every press, so a change to its curCommand
                    // in shortCutList applies to the next press. If no ShortCut has this name, the
                    // result is null and reading curCommand below throws NullReferenceException.
                    var shortCutModel = shortCutList.FirstOrDefault(o => o.shortCutName == shortName);
                    // In each case, the built-in action runs only when curCommand is neither
                    // customCommand nor OtherToolCommand. A name with no case here leaves the
                    // switch without any action.
                    switch (shortName)
                    {
                        case EnumShortCutName.Resource:
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                // The Resource button is routed through the menu tool's
                                // ReferenceCommand.
                                MenuToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.ReferenceCommand);
                            }
                            break;
                        case EnumShortCutName.Roam:
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                ///调用漫游模式时，需记录漫游模式之前的类型，以便取消漫游时进行类型的还原
                                FullScreenManager.GetInstance().old_state = FullScreenManager.GetInstance().state;
                                // Set only after old_state has been saved on the line above.
                                // Swapping the two lines would store Roam itself as the state to
                                // restore, and UnRoam would then restore Roam.
                                FullScreenManager.GetInstance().state = EnumTeachingType.Roam;
                                ///切换到漫游模式时修改之前的批注控件编辑模式
                                TeachingToolCommand.GetInstance().curPageNode.cacheLayer.EditingMode = InkCanvasEditingMode.None;
                                // Hidden keeps the drawing layer's layout space while it is
                                // invisible. UnRoam shows it again only when the saved state is
                                // one of the pen types.
                                if (FullScreenManager.GetInstance().teachingPageNode.drawingLayer.Visibility == System.Windows.Visibility.Visible)
                                    FullScreenManager.GetInstance().teachingPageNode.drawingLayer.Visibility = System.Windows.Visibility.Hidden;
                            }
                            break;
                        // Relies on the Roam case having stored old_state. After the restore,
                        // state equals old_state, so the eraser check and the pen-type check below
                        // both test the state just restored. This case sets an editing mode only
                        // for PointEraser.
                        case EnumShortCutName.UnRoam:
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                ///取消漫游时还原当前页的大小和位置
                                FullScreenManager.GetInstance().teachingPageNode.UnRoam();
                                ///取消漫游时对状态进行还原
                                FullScreenManager.GetInstance().state = FullScreenManager.GetInstance().old_state;
                                ///如果当前状态为橡皮擦则对批注的编辑模式进行修改，表面转换至其余操作后，编辑模式产生错误
                                if (FullScreenManager.GetInstance().state==EnumTeachingType.PointEraser)
                                    TeachingToolCommand.GetInstance().curPageNode.cacheLayer.EditingMode = InkCanvasEditingMode.EraseByPoint;
                                ///判断是否的成批注是否显示，避免批注消失，现在所有手写笔别包含
                                if(FullScreenManager.GetInstance().old_state==EnumTeachingType.PencilPen||
                                    FullScreenManager.GetInstance().old_state==EnumTeachingType.FountainPen||
                                    FullScreenManager.GetInstance().old_state==EnumTeachingType.BrushPen||
                                    FullScreenManager.GetInstance().old_state==EnumTeachingType.WatercolorPen||
                                    FullScreenManager.GetInstance().old_state==EnumTeachingType.MarkerPen||
                                    FullScreenManager.GetInstance().old_state==EnumTeachingType.FluorPen||
                                    FullScreenManager.GetInstance().old_state==EnumTeachingType.SmartPen||
                                    FullScreenManager.GetInstance().old_state==EnumTeachingType.ObjectPen||
                                    FullScreenManager.GetInstance().old_state==EnumTeachingType.TexturedPen||
                                    FullScreenManager.GetInstance().old_state==EnumTeachingType.multiPointPencilPen)
                                    FullScreenManager.GetInstance().teachingPageNode.drawingLayer.Visibility = System.Windows.Visibility.Visible;
                            }
                            break;
                        // ZommOut and ZommIn act on FullScreenManager's teachingPageNode, the same
                        // node whose geometry UnRoam restores.
                        case EnumShortCutName.ZommOut:
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                FullScreenManager.GetInstance().teachingPageNode.ZommOut();
                            }
                            break;
                        case EnumShortCutName.ZommIn:
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                FullScreenManager.GetInstance().teachingPageNode.ZommIn();
                            }
                            break;
                        case EnumShortCutName.WhiteBoard:
                            // This return leaves the whole method, not just the switch, so no page
                            // is added while the full-screen window is hidden or minimized.
                            // BlackBoard and GreenBoard have no such guard.
                            if (DeskTopCommand.GetInstance().fullScreenWin.Visibility == System.Windows.Visibility.Hidden || DeskTopCommand.GetInstance().fullScreenWin.WindowState == System.Windows.WindowState.Minimized)
                                return;
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                // Inserts a page at TeachingCommand.curPageIndex with the
                                // configured page background. ConvertFromString returns object,
                                // hence the Color cast, and an unparsable Page_Bgm_Color string
                                // makes the conversion throw.
                                PageToolCommand.GetInstance().AddPage(TeachingCommand.curPageIndex, new SolidColorBrush((Color)ColorConverter.ConvertFromString(CommonVariable.Page_Bgm_Color)));
                            }
                            break;
                        case EnumShortCutName.BlackBoard:
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                // Same page insertion as WhiteBoard, but with a fixed colour
                                // literal instead of the configured background.
                                PageToolCommand.GetInstance().AddPage(TeachingCommand.curPageIndex, new SolidColorBrush((Color)ColorConverter.ConvertFromString("#6e815c")));
                            }
                            break;
                        case EnumShortCutName.GreenBoard:
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                // Same insertion again, with its own fixed colour literal.
                                PageToolCommand.GetInstance().AddPage(TeachingCommand.curPageIndex, new SolidColorBrush((Color)ColorConverter.ConvertFromString("#104e0f")));
                            }
                            break;
                        case EnumShortCutName.Previous:
                            // Same guard as WhiteBoard: page navigation is skipped while the
                            // full-screen window is hidden or minimized.
                            if (DeskTopCommand.GetInstance().fullScreenWin.Visibility == System.Windows.Visibility.Hidden || DeskTopCommand.GetInstance().fullScreenWin.WindowState == System.Windows.WindowState.Minimized)
                                return;
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                // Previous and Next go through PageToolCommand's ExcuteCommand
                                // rather than the menu tool.
                                PageToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.PreviousPageCommand);
                            }
                            break;
                        case EnumShortCutName.Next:
                            if (DeskTopCommand.GetInstance().fullScreenWin.Visibility == System.Windows.Visibility.Hidden || DeskTopCommand.GetInstance().fullScreenWin.WindowState == System.Windows.WindowState.Minimized)
                                return;
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                PageToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.NextPageCommand);
                            }
                            break;
                        case EnumShortCutName.DeskTop:
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {

                                // The route to the desktop depends on the full-screen window. When
                                // it is Visible, the menu's DeskTopCommand runs; any other value,
                                // including Collapsed, takes the hover menu's ReturnHomePage path.
                                if (DeskTopCommand.GetInstance().fullScreenWin.Visibility == System.Windows.Visibility.Visible)
                                    MenuToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.DeskTopCommand);
                                else
                                    DeskTopCommand.GetInstance().HoverMenuOpertion(EnumHoverOperation.ReturnHomePage, string.Empty);
                            }
                            break;
                        case EnumShortCutName.Pencile:
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                // Pen and the pen panel's PenButtonClick both receive the same
                                // EnumTeachingType. The Brush, Fluor, RowPen, colour and width
                                // cases repeat this pair, and both calls must change together if a
                                // button's pen type is changed.
                                TeachingToolCommand.GetInstance().Pen(EnumTeachingType.PencilPen);
                                TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(EnumTeachingType.PencilPen);
                            }
                            break;
                        case EnumShortCutName.Brush:
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                // Same pair of calls as Pencile, with BrushPen.
                                TeachingToolCommand.GetInstance().Pen(EnumTeachingType.BrushPen);
                                TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(EnumTeachingType.BrushPen);
                            }
                            break;
                        case EnumShortCutName.Fluor:
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                // Same pair of calls as Pencile, with FluorPen.
                                TeachingToolCommand.GetInstance().Pen(EnumTeachingType.FluorPen);
                                TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(EnumTeachingType.FluorPen);
                            }
                            break;
                        case EnumShortCutName.Eraser:
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                // Eraser mode is set first, then SetEraserSelectBtnIsChecked is
                                // called, matching the pen cases' pair of tool call and button
                                // call.
                                TeachingToolCommand.GetInstance().Eraser();
                                TeachingToolCommand.GetInstance().SetEraserSelectBtnIsChecked();
                            }
                            break;
                        case EnumShortCutName.KeyBoard:
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                // Opens the keyboard through CommonMethod. Unlike the page cases,
                                // there is no window-visibility guard here.
                                CommonMethod.OpenKeyboard();
                            }
                            break;
                        case EnumShortCutName.RightClick_Pause:
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                // Toggle: each press flips the shared static flag, so two presses
                                // return it to its starting value.
                                CommonVariable.s_RightPause = !CommonVariable.s_RightPause;
                            }
                            break;
                        case EnumShortCutName.Calibration:
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                // Calibration is opened through CommonMethod, with no state check
                                // beforehand.
                                CommonMethod.OpenCalibration();
                            }
                            break;
                        case EnumShortCutName.RowPen:
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                // The RowPen button selects MarkerPen; there is no pen type of its
                                // own.
                                TeachingToolCommand.GetInstance().Pen(EnumTeachingType.MarkerPen);
                                TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(EnumTeachingType.MarkerPen);
                            }
                            break;
                        case EnumShortCutName.BlackColor:
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                // Colour buttons first select PencilPen through the usual pair of
                                // calls, then pass a fixed hex literal to PenColorChanged.
                                TeachingToolCommand.GetInstance().Pen(EnumTeachingType.PencilPen);
                                TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(EnumTeachingType.PencilPen);
                                TeachingToolCommand.GetInstance().PenColorChanged(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000")));
                            }
                            break;
                        case EnumShortCutName.BlueColor:
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                // Same sequence as BlackColor, with a different fixed colour
                                // literal.
                                TeachingToolCommand.GetInstance().Pen(EnumTeachingType.PencilPen);
                                TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(EnumTeachingType.PencilPen);
                                TeachingToolCommand.GetInstance().PenColorChanged(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#8DB9E9")));
                            }
                            break;
                        case EnumShortCutName.NarrowLine:
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                TeachingToolCommand.GetInstance().Pen(EnumTeachingType.PencilPen);
                                TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(EnumTeachingType.PencilPen);
                                // Width is written directly to pageDrawing.penWidth after the
                                // pencil is selected. NarrowLine sets 1 and WideLine sets 10.
                                FullScreenManager.GetInstance().pageDrawing.penWidth = 1;
                            }
                            break;
                        case EnumShortCutName.WideLine:
                            if (shortCutModel.curCommand == EnumShortCutCommand.customCommand)
                            {

                            }
                            else if (shortCutModel.curCommand == EnumShortCutCommand.OtherToolCommand)
                            {

                            }
                            else
                            {
                                TeachingToolCommand.GetInstance().Pen(EnumTeachingType.PencilPen);
                                TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(EnumTeachingType.PencilPen);
                                // Same sequence as NarrowLine, with a width of 10 instead of 1.
                                FullScreenManager.GetInstance().pageDrawing.penWidth = 10;
                            }
                            break;
                    }
                    // Exits the foreach after the first matching entry, so each call runs at most
                    // one action. A value found in no entry runs nothing.
                    break;
                }
            }
        }
   
    }

    /// <summary>
    /// A button of the board and the key values it sends (ShortCut.json, section ShortCutValue).
    /// </summary>
    public class ShortCutValueInfo
    {
        /// <summary>
        /// Also the key that pairs this entry with its ShortCut in ExcuteShortCut.
        /// </summary>
        public EnumShortCutName shortCutName { get; set; }
        /// <summary>
        /// Untyped list: it holds Int32 values when built by SetShortCutValueInfo and Int64 values
        /// once read from the file, which is why matching tries both types.
        /// </summary>
        public ArrayList shortCutValues { get; set; }
    }

    /// <summary>
    /// A button of the board, the commands it may take and the one in effect (ShortCut.json,
    /// section ShortCut).
    /// </summary>
    public class ShortCut
    {
        public EnumShortCutName shortCutName { get; set; }
        /// <summary>
        /// The choices allowed for this button. The property name is also its key in the file's
        /// JSON, so renaming it would stop existing files from filling it.
        /// </summary>
        public List<EnumShortCutCommand> shortCurCommand { get; set; }
        /// <summary>
        /// The choice in effect. ExcuteShortCut tests it only against customCommand and
        /// OtherToolCommand.
        /// </summary>
        public EnumShortCutCommand curCommand { get; set; }
    }
}
