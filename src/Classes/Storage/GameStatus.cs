/*
 * Holds the saved settings, the top-ten score table and the world state, and moves them to and
 * from an XML file through the XNA storage API. Load and Save each open the storage device
 * selector asynchronously, and the callback opens the container and then reads or rewrites the
 * file. A busy flag turns a second request into a no-op until the first callback ends. A
 * successful load replaces gameStatus with a new object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;

namespace BririNix.Classes.Storage
{
    /// <summary>
    /// XmlSerializer writes the public read-write properties, so isFirstStart is persisted through
    /// IsFirstStart.
    /// </summary>
    [Serializable]
    public class GameStatus
    {
        //Громкость звука
        public float SoundVolume {get; set; }
        //Громкость музыки
        public float MusicVolume { get; set; }
        //Список игроков
        public List<Player> Players { get; set; }
        public WorldStatus WorldStatus { get; set; }
        public bool SpellConfirmation { get; set; }
        //Первый запуск
        private bool isFirstStart = true;
        public bool IsFirstStart { get { return isFirstStart; } set { isFirstStart = value; } }

        //Конструктор
        public GameStatus()
        {
            //Звук
            SoundVolume = 1f;
            //Музыка
            MusicVolume = 1f;
            // Defaults for a fresh object. On load, XmlSerializer runs this constructor and then
            // overwrites any values found in the file.
            SpellConfirmation = true;
        }

        //Добавить игрока
        public int Add(Player player)
        {
            if (Players == null)
                Players = new List<Player>();

            Players.Add(player);
            // After sorting from high to low, anything past index 9 is cut, so the table keeps at
            // most ten entries. E.g. an eleventh player scoring below all ten lands at index 10,
            // is removed, and Add returns -1; otherwise the result is the zero-based rank.
            Sort();

            //Если на всей доске уровней больше десяти игроков...
            while (Players.Count > 10)
            {
                Players.RemoveAt(10);
            }

            //если существует игрок...
            if (Players.Contains(player))
                return Players.IndexOf(player); //вернуть позицию игрока в списке
            else
                return -1; //иначе выходим
        }

        //сортировка
        public void Sort()
        {
            if (Players != null)
            {
                // Comparing second to first orders scores descending; List.Sort is unstable, so
                // tied entries may come out in any order.
                Players.Sort((first, second) => second.Score.CompareTo(first.Score));
            }
        }
    }

    public class GameStatusStorage
    {
        public GameStatus gameStatus;

        /// <summary>
        /// Set while a selector request is pending. Load and Save do nothing while it is set, and
        /// each callback clears it whether it succeeded or not.
        /// </summary>
        private bool isbussy = false;
        //Имя
        private string containerName = "BririNix";
        //тип файла
        private string filename = "data.sav";

        public GameStatusStorage()
        {
            gameStatus = new GameStatus();
        }
        //загрузка
        public void Load()
        {
            if (!isbussy)
            {
                isbussy = true;
                StorageDevice.BeginShowSelector(LoadFromDevice, null);
            }
        }

        //загрузка с устройства
        private void LoadFromDevice(IAsyncResult result)
        {
            try
            {
                StorageDevice device = StorageDevice.EndShowSelector(result);
                IAsyncResult r = device.BeginOpenContainer(containerName, null, null);
                result.AsyncWaitHandle.WaitOne();
                StorageContainer container = device.EndOpenContainer(r);
                result.AsyncWaitHandle.Close();
                if (container.FileExists(filename))
                {
                    Stream stream = container.OpenFile(filename, FileMode.Open);
                    XmlSerializer serializer= new XmlSerializer(typeof(GameStatus));
                    try
                    {
                        // DTD processing is prohibited and no resolver is set, so a file
                        // containing a DTD throws; the inner catch swallows it, leaving the
                        // previous gameStatus in place.
                        XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
                        gameStatus = (GameStatus)serializer.Deserialize(reader);
                        // Sorting after load restores the descending order whatever order the
                        // entries were stored in.
                        gameStatus.Sort();
                    }
                    catch { }
                    stream.Close();
                }
                container.Dispose();
            }
            catch { }
            isbussy = false;
        }

        //сохранение
        public void Save()
        {
            if (!isbussy)
            {
                isbussy = true;
                StorageDevice.BeginShowSelector(SaveToDevice, null);
            }
        }

        //сохранение на устройство
        private void SaveToDevice(IAsyncResult result)
        {
            try
            {
                StorageDevice device = StorageDevice.EndShowSelector(result);
                if (device != null && device.IsConnected)
                {
                    IAsyncResult r = device.BeginOpenContainer(containerName, null, null);
                    result.AsyncWaitHandle.WaitOne();
                    StorageContainer container = device.EndOpenContainer(r);
                    if(container.FileExists(filename))
                    {
                        // The existing save is deleted before CreateFile writes a fresh copy.
                        container.DeleteFile(filename);
                    }
                    Stream stream = container.CreateFile(filename);
                    XmlSerializer serializer = new XmlSerializer(typeof(GameStatus));
                    serializer.Serialize(stream, gameStatus);
                    stream.Close();
                    container.Dispose();
                    result.AsyncWaitHandle.Close();
                }
            }
            catch { }
            isbussy = false;
        }
    }
}
