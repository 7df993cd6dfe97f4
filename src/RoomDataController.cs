/*
 * Runs one room-layout data operation when the scene starts, chosen by the model's whatToDo, and
 * shows the outcome in the on-screen text. Room layouts move between a BinaryFormatter file of
 * LayoutSaveData and a spreadsheet-style CSV. Export loads the binary file into the model and
 * writes it as text. Import parses that text back into layouts and serializes them. Template
 * building reads rows of digits and markers, expands each digit into every ordered combination of
 * distinct enemies from the model's tier lists, and writes one layout per combination. All paths
 * are relative to Application.dataPath, and every binary write goes to the model's exportFileName.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.Audio;
using UnityEngine.Events;
using System;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class RoomDataController : RoomDataElement
{
    /// <summary>
    /// Several keys share one value: "none" and "None" both give None, "Assholehead" gives Butthead
    /// and "Zombie" gives Tado.
    /// </summary>
    private Dictionary<string, EnemyName> enemyKey = new Dictionary<string, EnemyName>()
        { {"none", EnemyName.None},
        {"None", EnemyName. None},
        {"Arsemouth", EnemyName. Arsemouth},
        {"Blib", EnemyName. Blib},
        {"BlueBoney", EnemyName. BlueBoney},
        {"Assholehead", EnemyName. Butthead},
        {"Butthead", EnemyName. Butthead},
        {"DigDig", EnemyName. DigDig},
        {"Dip", EnemyName. Dip},
        {"Fly", EnemyName. Fly},
        {"Hopper", EnemyName. Hopper},
        {"Imposter", EnemyName. Imposter},
        {"Longit", EnemyName. Longit},
        {"MaskedImposter", EnemyName. MaskedImposter},
        {"Pooter", EnemyName. Pooter},
        {"PurpleBoney", EnemyName. PurpleBoney},
        {"Shit", EnemyName. Shit},
        {"Stone", EnemyName. Stone},
        {"Zombie", EnemyName. Tado},
        {"Tado", EnemyName. Tado},
        {"WillOWisp", EnemyName. WillOWisp} };
    /// <summary>
    /// EnemyKey reads only the count of this list (18 entries) and prints (EnemyName)i for each
    /// index, so the key follows the enum's numbering rather than the order here.
    /// </summary>
    private List<EnemyName> enemiesAvailable = new List<EnemyName>()
        { {EnemyName.None},
        {EnemyName. Arsemouth},
        {EnemyName. Blib},
        {EnemyName. BlueBoney},
        {EnemyName. Butthead},
        {EnemyName. DigDig},
        {EnemyName. Dip},
        {EnemyName. Fly},
        {EnemyName. Hopper},
        {EnemyName. Imposter},
        {EnemyName. Longit},
        {EnemyName. MaskedImposter},
        {EnemyName. Pooter},
        {EnemyName. PurpleBoney},
        {EnemyName. Shit},
        {EnemyName. Stone},
        {EnemyName. Tado},
        {EnemyName. WillOWisp} };

    // Start is called before the first frame update
    private void Start()
    {
        // A case that needs a name that is empty only sets an error message and skips the work.
        // ImportCSV and BuildRoomsByTemplate require exportFileName because SaveLayoutData writes
        // there. Nothing falls to default.
        switch (app.model.whatToDo)
        {
            default:
                SetLog("Error: No Operation Selected.");
                break;
            case RoomDataModel.DataState.SaveEnemyKey:
                if(app.model.exportFileName != string.Empty)
                {
                    // The key comes from the enum alone, so no import file is read here.
                    WriteCSVFromString(EnemyKey(), app.model.exportFileName);
                    SetLog("\"" + Application.dataPath + "/" + app.model.exportFileName + "\" Updated.");
                }
                else
                {
                    SetLog("Error: Must Fill Export File Name.");
                }
                break;
            case RoomDataModel.DataState.ExportCSV:
                if (app.model.exportFileName != string.Empty && app.model.importFileName != string.Empty)
                {
                    // If the import file is absent, roomData keeps whatever it held before, and
                    // that is what gets exported.
                    LoadRoomDataFromDat(app.model.importFileName);
                    WriteCSVFromString(RoomDataToString(), app.model.exportFileName);
                    SetLog("\"" + Application.dataPath + "/" + app.model.exportFileName + "\" Updated.");
                }
                else
                {
                    // When both names are missing, both errors are reported together, one per
                    // line.
                    string _message = string.Empty;
                    if (app.model.importFileName == string.Empty)
                    {
                        _message += "Error: Must Fill Import File Name.\n";
                    }
                    if (app.model.exportFileName == string.Empty)
                    {
                        _message += "Error: Must Fill Export File Name.\n";
                    }

                    SetLog(_message);
                }
                break;
            case RoomDataModel.DataState.ImportCSV:
                if (app.model.exportFileName != string.Empty && app.model.importFileName != string.Empty)
                {
                    // If the import file is missing, this still returns normally after writing an
                    // empty layout list to the export file.
                    ImportCSVRoomLayouts(app.model.importFileName);
                    SetLog("\"" + Application.dataPath + "/" + app.model.exportFileName + "\" Updated.");
                }
                else
                {
                    string _message = string.Empty;
                    if (app.model.importFileName == string.Empty)
                    {
                        _message += "Error: Must Fill Import File Name.\n";
                    }
                    if (app.model.exportFileName == string.Empty)
                    {
                        _message += "Error: Must Fill Export File Name.\n";
                    }

                    SetLog(_message);
                }
                break;
            case RoomDataModel.DataState.BuildRoomsByTemplate:
                if (app.model.exportFileName != string.Empty && app.model.importFileName != string.Empty)
                {
                    // BuildBasedOffTemplate reads both file names from the model itself rather
                    // than taking them as arguments.
                    BuildBasedOffTemplate();
                    SetLog("\"" + Application.dataPath + "/" + app.model.exportFileName + "\" Updated.");
                }
                else
                {
                    string _message = string.Empty;
                    if (app.model.importFileName == string.Empty)
                    {
                        _message += "Error: Must Fill Import File Name.\n";
                    }
                    if (app.model.exportFileName == string.Empty)
                    {
                        _message += "Error: Must Fill Export File Name.\n";
                    }

                    SetLog(_message);
                }
                break;
        }
    }

    /// <summary>
    /// Deserializes the whole file as LayoutSaveData into the model. The cast throws if the stored
    /// object is another type, and a missing file leaves roomData untouched.
    /// </summary>
    public void LoadRoomDataFromDat(string _filename)
    {
        BinaryFormatter _bf = new BinaryFormatter();
        if(File.Exists(Application.dataPath + "/" + _filename))
        {
            using (Stream _save_file = File.Open(Application.dataPath + "/" + _filename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                app.model.roomData = (LayoutSaveData)_bf.Deserialize(_save_file);
            }
        }
    }

    /// <summary>
    /// Writes only rooms with exactly three ground rows whose first row has three entries. Skipped
    /// rooms leave a gap in the numbering because i is the position in the list. Air rows are read
    /// without that check, so every written room must also have three air rows of three.
    /// </summary>
    public string RoomDataToString()
    {
        string _final_string = string.Empty;

        for (short i=0; i<app.model.roomData.rooms.Count; i++)
        {
            if (app.model.roomData.rooms[i].groundEnemies.Count == 3 && app.model.roomData.rooms[i].groundEnemies[0].Count == 3)
            {
                // Header columns are 0 label, 1 room index, 5 label and 6 difficulty, and the
                // import reads difficulty from column 6. For room 0 with difficulty 2 this gives
                // "Room #: ,0,,,,Difficulty: ,2,".
                _final_string += "Room #: ," + i + ",,,," + "Difficulty: ," + app.model.roomData.rooms[i].difficulty + ",\n";
                // Rows go from index 2 down to 0, so the top line of each block is
                // groundEnemies[2].
                for (short j = 0; j < 3; j++)
                {
                    if (j == 0)
                        _final_string += "Ground Enemies: ,";
                    else
                        _final_string += ",";
                    // Each enemy is written as its enum number. Every row puts ground values in
                    // columns 1 to 3, leaves column 4 empty, uses column 5 for the label or
                    // nothing, and puts air values in columns 6 to 8.
                    for (short k = 0; k < 3; k++)
                    {
                        string _saving_value = string.Empty;
                        int _enemy_index = (int)app.model.roomData.rooms[i].groundEnemies[2 - j][k];
                        _saving_value = _enemy_index.ToString();

                        _final_string += _saving_value;
                        _final_string += ",";
                    }

                    if (j == 0)
                        _final_string += ",Air Enemies: ,";
                    else
                        _final_string += ",,";
                    for (short k = 0; k < 3; k++)
                    {
                        string _saving_value = string.Empty;
                        int _enemy_index = (int)app.model.roomData.rooms[i].airEnemies[2 - j][k];
                        _saving_value = _enemy_index.ToString();

                        _final_string += _saving_value;
                        if (k < 2)
                            _final_string += ",";
                        else
                            _final_string += "\n";
                    }
                }
                // A blank line ends each room, making every block five lines, which the import's
                // step of two after the third row relies on.
                _final_string += "\n";
            }
        }

        return _final_string;
    }

    /// <summary>
    /// Builds a two-column table with one "number,name," line per index below
    /// enemiesAvailable.Count, after two heading lines.
    /// </summary>
    public string EnemyKey()
    {
        string _final_string = string.Empty;
        _final_string += "Enemy Key: ,\n";
        _final_string += "Enum Number: ,Name :,\n";
        for(short i=0; i<enemiesAvailable.Count; i++)
        {
            _final_string += i + "," + ((EnemyName)i).ToString() + ",\n";
        }
        return _final_string;
    }

    /// <summary>
    /// Creates the file if needed, then overwrites all of its content with the given text. The
    /// result is always true; an I/O failure surfaces as an exception instead.
    /// </summary>
    public bool WriteCSVFromString(string _content, string _filename)
    {
        if (!File.Exists(Application.dataPath + "/" + _filename))
        {
            FileStream fs = File.Create(Application.dataPath + "/" + _filename);
            fs.Close();
        }
        using (StreamWriter sw = new StreamWriter(Application.dataPath + "/" + _filename))
        {
            sw.Write(_content);
            sw.Close();
        }


        return true;
    }

    public void SetLog(string _text)
    {
        // Replaces rather than appends, so only the latest message is visible.
        app.view.onScreenText.text = _text;
    }

    /// <summary>
    /// Parses the CSV written by RoomDataToString back into rooms and saves them as binary to the
    /// export file. A missing file leaves the text empty, Split gives one empty entry, the loop
    /// never runs, and an empty list is saved.
    /// </summary>
    public void ImportCSVRoomLayouts(string _filename)
    {
        string _room_data = string.Empty;
        if (File.Exists(Application.dataPath + "/" + _filename))
        {
            StreamReader sr = new StreamReader(Application.dataPath + "/" + _filename);
            _room_data = sr.ReadToEnd();
            sr.Close();
        }

        string[] _rooms_in_string = _room_data.Split('\n');
        List<EnemyLayout> _rooms = new List<EnemyLayout>();
        int i = 0;
        // Requires a header and three rows still ahead. Each pass starts at a header: the three
        // rows move i by 3, then i += 2 steps past the last row and the blank line to the next
        // header. One exported room splits into six entries; i goes from 0 to 5, and 5 + 3 < 6
        // fails.
        while (i + 3 < _rooms_in_string.Length)
        {
            List<List<EnemyName>> _room_ground_enemies = new List<List<EnemyName>>()
            {
                new List<EnemyName>(),
                new List<EnemyName>(),
                new List<EnemyName>()
            };
            List<List<EnemyName>> _room_air_enemies = new List<List<EnemyName>>()
            {
                new List<EnemyName>(),
                new List<EnemyName>(),
                new List<EnemyName>()
            };

            int _row_difficulty = 0;
            for(short j=0; j<3; j++)
            {
                if (j == 0)
                {
                    string[] _ground_second_row_in_string = _rooms_in_string[i].Split(',');
                    // Column 6 of the header holds the difficulty; int.Parse throws on a header
                    // without a number there.
                    _row_difficulty = int.Parse(_ground_second_row_in_string[6]);
                }
                i += 1;
                string[] _ground_row_in_string = _rooms_in_string[i].Split(',');//Second Value
                List<EnemyName> _ground_guys = new List<EnemyName>();
                for(short k=0; k<3; k++)
                {
                    _ground_guys.Add((EnemyName)int.Parse(_ground_row_in_string[1+k]));
                }
                // The first row read goes to index 2, mirroring the export order.
                _room_ground_enemies[2 - j] = _ground_guys;
                List<EnemyName> _air_guys = new List<EnemyName>();
                for (short k = 0; k < 3; k++)
                {
                    // Air values sit in columns 6 to 8, past the empty column 4 and the label
                    // column 5.
                    _air_guys.Add((EnemyName)int.Parse(_ground_row_in_string[6 + k]));
                }
                _room_air_enemies[2 - j] = _air_guys;
            }
            i += 2;

            EnemyLayout _room = new EnemyLayout();
            _room.groundEnemies = _room_ground_enemies;
            _room.airEnemies = _room_air_enemies;
            _room.difficulty = _row_difficulty;
            _rooms.Add(_room);
        }

        SaveLayoutData(_rooms);
    }

    /// <summary>
    /// Wraps the rooms in LayoutSaveData and serializes them to app.model.exportFileName, replacing
    /// any existing file, whichever caller passes the rooms.
    /// </summary>
    public void SaveLayoutData(List<EnemyLayout> _rooms)
    {
        LayoutSaveData _save_data = new LayoutSaveData(_rooms);
        BinaryFormatter _bf = new BinaryFormatter();
        using (FileStream _save_file = File.Create(Application.dataPath + "/" + app.model.exportFileName))
        {
            _bf.Serialize(_save_file, _save_data);
        }
    }

    /// <summary>
    /// Expects blocks of four lines: three rows, then one line that is skipped. In each row,
    /// columns 0 to 2 are ground cells and columns 4 to 6 are air cells, each one character once
    /// trimmed. '0' is empty, 'p' and 's' in ground cells are fixed Shit and Stone, and a digit d
    /// names the d-th enemy of a combination. The highest digit per layer is that template's
    /// variety.
    /// </summary>
    public void BuildBasedOffTemplate()
    {
        string _template = string.Empty;
        if (File.Exists(Application.dataPath + "/" + app.model.importFileName))
        {
            StreamReader sr = new StreamReader(Application.dataPath + "/" + app.model.importFileName);
            _template = sr.ReadToEnd();
            sr.Close();
        }

        List<LayoutTemplate> _templates = new List<LayoutTemplate>();
        Dictionary<int, List<List<EnemyName>>> _built_ground_enemy_options = new Dictionary<int, List<List<EnemyName>>>();
        Dictionary<int, List<List<EnemyName>>> _built_air_enemy_options = new Dictionary<int, List<List<EnemyName>>>();
        int _counter = 0;
        string[] _template_files = _template.Split('\n');
        int _max_ground_enemy_variety_in_file = 0;
        int _max_air_enemy_variety_in_file = 0;
        while (_counter < _template_files.Length)
        {
            List<List<char>> _file_ground = new List<List<char>> {
                    new List<char>(),
                    new List<char>(),
                    new List<char>()
                };
            List<List<char>> _file_air = new List<List<char>> {
                    new List<char>(),
                    new List<char>(),
                    new List<char>()
                };

            // Reset for each template, so these hold that template's highest ground and air digit.
            // The file-wide maxima bound the key loops further down.
            short _highest_variety = 0;
            short _highest_variety2 = 0;
            for (short i = 0; i < 3; i++)
            {
                string[] _ground_row_values = _template_files[_counter].Split(',');
                List<char> _ground_row = new List<char>();
                for(short j=0; j<3; j++)
                {
                    // char.Parse accepts exactly one character, so digit cells stop at 9.
                    _ground_row.Add(char.Parse(_ground_row_values[j].Trim()));
                    if (_ground_row_values[j] != "p" && _ground_row_values[j] != "s")
                    {
                        // Only digit cells reach this parse; the running maximum becomes the
                        // ground variety.
                        short _value = short.Parse(_ground_row_values[j]);
                        if (_value > _highest_variety)
                            _highest_variety = _value;
                    }
                }


                List<char> _air_row = new List<char>();
                for (short j = 0; j < 3; j++)
                {
                    // Adding 4 skips column 3, which is never read.
                    _air_row.Add(char.Parse(_ground_row_values[j + 4].Trim()));
                    if (_ground_row_values[j + 4] != "p" && _ground_row_values[j + 4] != "s")
                    {
                        short _value = short.Parse(_ground_row_values[j + 4]);
                        if (_value > _highest_variety2)
                            _highest_variety2 = _value;
                    }
                }

                // Stored reversed like imported rooms: the first line of a block becomes index 2.
                _file_ground[2 - i] = _ground_row;
                _file_air[2 - i] = _air_row;

                if (_max_ground_enemy_variety_in_file < _highest_variety)
                    _max_ground_enemy_variety_in_file = _highest_variety;
                if (_max_air_enemy_variety_in_file < _highest_variety2)
                    _max_air_enemy_variety_in_file = _highest_variety2;

                _counter += 1;
            }
            _templates.Add(new LayoutTemplate(_file_ground, _highest_variety, _file_air, _highest_variety2));


            // Combinations are computed once per distinct variety and shared by every template
            // with that variety.
            if (!_built_ground_enemy_options.ContainsKey(_highest_variety))
            {
                _built_ground_enemy_options.Add(_highest_variety, GroundEnemyOptions(_highest_variety));
            }

            if (!_built_air_enemy_options.ContainsKey(_highest_variety2))
            {
                _built_air_enemy_options.Add(_highest_variety2, AirEnemyOptions(_highest_variety2));
            }

            _counter += 1;
        }

        Dictionary<string, List<EnemyTemplateOptions>> _options = new Dictionary<string, List<EnemyTemplateOptions>>();
        // Builds a list for every air and ground variety that both occur in the file, including
        // pairs no single template has. Each list pairs every air combination with every ground
        // combination. With 2 air and 6 ground combinations, key "1x2" gets 12 entries.
        for(int _air_options = 0; _air_options <= _max_air_enemy_variety_in_file; _air_options++)
        {
            for (int _ground_options = 0; _ground_options <= _max_ground_enemy_variety_in_file; _ground_options++)
            {
                if (!_built_air_enemy_options.ContainsKey(_air_options) || !_built_ground_enemy_options.ContainsKey(_ground_options))
                    continue;
                List<EnemyTemplateOptions> _enemy_layout_option_lists = new List<EnemyTemplateOptions>();
                for(int _air_counter=0; _air_counter < _built_air_enemy_options[_air_options].Count; _air_counter++)
                {
                    for (int _ground_counter = 0; _ground_counter < _built_ground_enemy_options[_ground_options].Count; _ground_counter++)
                    {
                        _enemy_layout_option_lists.Add(new EnemyTemplateOptions(_built_ground_enemy_options[_ground_options][_ground_counter], _built_air_enemy_options[_air_options][_air_counter]));
                    }
                }
                string _key = _air_options + "x" + _ground_options;

                _options.Add(_key, _enemy_layout_option_lists);
            }
        }



        List<EnemyLayout> _layouts = new List<EnemyLayout>();
        for (int _template_counter = 0; _template_counter < _templates.Count; _template_counter++)
        {
            // This key always exists, because the template's two varieties were added to the
            // dictionaries and the loops above cover every value up to the maxima. Each template
            // yields one layout per entry.
            string _key = _templates[_template_counter].AirVariety + "x" + _templates[_template_counter].groundVariety;
            for(int _possible_pairings=0; _possible_pairings < _options[_key].Count; _possible_pairings++)
            {
                EnemyLayout _current_layout = new EnemyLayout();
                List<List<EnemyName>> _ground_enemies = new List<List<EnemyName>>()
                {
                    new List<EnemyName>(),
                    new List<EnemyName>(),
                    new List<EnemyName>()
                };
                List<List<EnemyName>> _air_enemies = new List<List<EnemyName>>()
                {
                    new List<EnemyName>(),
                    new List<EnemyName>(),
                    new List<EnemyName>()
                };


                // Every generated layout keeps difficulty 0.
                int _difficulty = 0;
                for (short i = 0; i < 3; i++)
                {
                    List<EnemyName> _ground = new List<EnemyName>();
                    List<EnemyName> _air = new List<EnemyName>();
                    for (short j = 0; j < 3; j++)
                    {
                        // A ground digit d picks entry d-1 of the pairing's ground combination.
                        // The combination has exactly groundVariety entries and d is at most that,
                        // so the index stays in range. With combination [A, B], cell '2' becomes
                        // B.
                        if (_templates[_template_counter].ground[2-i][j] == '0')
                        {
                            _ground.Add(EnemyName.None);
                        }
                        else if(_templates[_template_counter].ground[2-i][j] == 'p')
                        {
                            _ground.Add(EnemyName.Shit);
                        }
                        else if (_templates[_template_counter].ground[2 - i][j] == 's')
                        {
                            _ground.Add(EnemyName.Stone);
                        }
                        else
                        {
                            _ground.Add(_options[_key][_possible_pairings]
                            .groundEnemies[int.Parse(_templates[_template_counter].ground[2-i][j].ToString())-1]);
                        }


                        // Air cells only distinguish '0' from digits; a digit d picks entry d-1 of
                        // the air combination.
                        if (_templates[_template_counter].air[2-i][j] == '0')
                        {
                            _air.Add(EnemyName.None);
                        }
                        else
                        {
                            _air.Add(_options[_key][_possible_pairings]
                            .airEnemies[int.Parse(_templates[_template_counter].air[2-i][j].ToString())-1]);
                        }
                    }
                    _ground_enemies[2 - i] = _ground;
                    _air_enemies[2 - i] = _air;
                }
                _current_layout.groundEnemies = _ground_enemies;
                _current_layout.airEnemies = _air_enemies;
                _current_layout.difficulty = _difficulty;
                _layouts.Add(_current_layout);
            }
            // Runs after each template and rewrites the export file with all layouts built so far,
            // so after the last template it holds every layout.
            SaveLayoutData(_layouts);

        }
    }

    /// <summary>
    /// Pools the easy, normal and hard lists in that order. An enemy listed in more than one tier
    /// appears more than once, so the same combination can be produced more than once.
    /// </summary>
    private List<List<EnemyName>> GroundEnemyOptions(short _enemy_variety)
    {
        List<EnemyName> _potential_enemies = new List<EnemyName>();
        _potential_enemies.AddRange(app.model.templates.easyGroundEnemies);
        _potential_enemies.AddRange(app.model.templates.normalGroundEnemies);
        _potential_enemies.AddRange(app.model.templates.hardGroundEnemies);
        return EnemyOptions(_potential_enemies, new List<List<EnemyName>>(), new List<EnemyName>(), _enemy_variety);
    }

    /// <summary>
    /// Same as GroundEnemyOptions, over the three air lists.
    /// </summary>
    private List<List<EnemyName>> AirEnemyOptions(short _enemy_variety)
    {
        List<EnemyName> _potential_enemies = new List<EnemyName>();
        _potential_enemies.AddRange(app.model.templates.easyAirEnemies);
        _potential_enemies.AddRange(app.model.templates.normalAirEnemies);
        _potential_enemies.AddRange(app.model.templates.hardAirEnemies);
        return EnemyOptions(_potential_enemies, new List<List<EnemyName>>(), new List<EnemyName>(), _enemy_variety);
    }

    /// <summary>
    /// Depth-first search for every ordered selection of distinct pool entries with _enemy_variety
    /// members, appended to the shared _found_options list that is also returned. Each level copies
    /// the selection before extending it, so branches never share lists. Pool [A, B, C] with
    /// variety 2 gives AB, AC, BA, BC, CA, CB. Variety 0 or 1 gives one single-enemy list per pool
    /// entry; a pool with too few distinct enemies gives none.
    /// </summary>
    private List<List<EnemyName>> EnemyOptions(List<EnemyName> _enemies_to_use, List<List<EnemyName>> _found_options, List<EnemyName> _current_options, short _enemy_variety)
    {
        for(short i=0; i < _enemies_to_use.Count; i++)
        {
            List<EnemyName> _updated_options = new List<EnemyName>();
            _updated_options.AddRange(_current_options);
            if (_updated_options.IndexOf(_enemies_to_use[i]) < 0)
            {
                _updated_options.Add(_enemies_to_use[i]);
                if (_updated_options.Count < _enemy_variety)
                {
                    EnemyOptions(_enemies_to_use, _found_options, _updated_options, _enemy_variety);
                }
                else
                {
                    _found_options.Add(_updated_options);
                }
            }
        }
        return _found_options;
    }

    /// <summary>
    /// Pairs one ground combination with one air combination, holding the lists by reference rather
    /// than copies.
    /// </summary>
    private class EnemyTemplateOptions
    {
        public List<EnemyName> groundEnemies;
        public List<EnemyName> airEnemies;
        public EnemyTemplateOptions(List<EnemyName> _ground_enemies, List<EnemyName> _air_enemies)
        {
            groundEnemies = _ground_enemies;
            airEnemies = _air_enemies;
        }
    }
}
