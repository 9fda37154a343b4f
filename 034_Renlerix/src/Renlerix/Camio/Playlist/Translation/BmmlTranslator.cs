/*
 * Parses BMML text into a running-order header, a version and one playlist per playlist element.
 * Translate walks the runningOrder, playlist and item elements. For each item, CreateItem gathers
 * its option elements and attributes through AddOption, passes them through the injected option
 * translator and builds the item with the factory. When no playlist holds an item the result is an
 * EmptyRunningOrder, otherwise a RunningOrder; both keep the source text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using IsqCamioIngestPlugin;
using Renlerix.Isq.Service.Plugins.CamioIngestion.Model;
using Renlerix.Isq.Service.Plugins.CamioIngestion.Model.Traits;
using Renlerix.Lyric.Playlist;
using Renlerix.Lyric.Playlist.Translation;
using Renlerix.Playlist;
using Renlerix.Utility.Options;
using Renlerix.Utility.Options.Translation;

namespace Renlerix.Camio.Playlist.Translation
{
    /// <summary>
    /// Turns a BMML running order into playlists. The layout read here (see tests/Data/sample.bmml):
    /// bmml:bmml / runningOrder(moniker, caption, version, active) / playlist(id, name, channel) /
    /// item(id, position, name, channel, device, class, story) / option(id, value).
    /// </summary>
    public class BmmlTranslator
    {
        /// <summary>
        /// The option that carries an item's place in the running order.
        /// </summary>
        public static readonly Guid PositionGuid = new Guid("5c0e9a52-3d5b-4f55-9d1e-0b7a6f1c2e41");

        private readonly OptionCollectionTranslator mOptionTranslator;
        private readonly LyricPlaylistItemFactory mItemFactory = new LyricPlaylistItemFactory();

        public BmmlTranslator(OptionCollectionTranslator optionTranslator)
        {
            mOptionTranslator = optionTranslator;
        }

        /// <summary>
        /// Parses the BMML; a running order without items comes back as an EmptyRunningOrder.
        /// Malformed XML throws.
        /// </summary>
        public IParsedRunningOrder Translate(string bmml, out int version, out ActiveRunningOrder header)
        {
            // Only a direct, unqualified runningOrder child of the root counts; without it the
            // method throws FormatException.
            XElement runningOrder = XDocument.Parse(bmml).Root.Element("runningOrder");
            if (runningOrder == null)
                throw new FormatException("BMML has no runningOrder element");

            // A missing moniker stays null, a missing caption becomes empty and a missing active
            // defaults to true; text that is not a valid bool, such as active="yes", throws
            // FormatException.
            header = new ActiveRunningOrder
            {
                Moniker = (string)runningOrder.Attribute("moniker"),
                Caption = (string)runningOrder.Attribute("caption") ?? "",
                Active = ((bool?)runningOrder.Attribute("active")) ?? true
            };
            // A missing version is 0; a version that is not an integer throws FormatException.
            version = ((int?)runningOrder.Attribute("version")) ?? 0;

            List<IPlaylist> playlists = new List<IPlaylist>();
            // Counted across all playlists, so the result is empty only when no playlist yields an
            // item.
            int itemCount = 0;
            foreach (XElement playlistElement in runningOrder.Elements("playlist"))
            {
                // Items without their own channel attribute inherit this one, which defaults to
                // "1" and also picks the playlist's Lyric target.
                string channel = (string)playlistElement.Attribute("channel") ?? "1";
                Renlerix.Playlist.Playlist playlist = new Renlerix.Playlist.Playlist((string)playlistElement.Attribute("id"));
                playlist.Name = (string)playlistElement.Attribute("name") ?? playlist.ID;
                // The moniker serves as both running-order id and group id, so all playlists of
                // one BMML share them.
                playlist.RunningOrderId = header.Moniker;
                playlist.Available = header.Active;
                playlist.GroupId = header.Moniker;
                playlist.ServerName = Environment.MachineName;
                playlist.CreatedDate = DateTime.Now;
                playlist.AddTarget(LyricTargetDefiner.GetTargetDefiner(channel));

                foreach (XElement itemElement in playlistElement.Elements("item"))
                {
                    // The current count is passed as the index, so it rises by one for each item,
                    // in document order.
                    playlist.AddItem(CreateItem(itemElement, channel), playlist.NumItems);
                    itemCount++;
                }
                playlists.Add(playlist);
            }

            if (itemCount == 0)
                return new EmptyRunningOrder { Bmml = bmml, Name = header.Moniker, Playlists = playlists, TimeParsed = DateTime.Now };
            return new RunningOrder { Bmml = bmml, Name = header.Moniker, Playlists = playlists, TimeParsed = DateTime.Now };
        }

        private IPlaylistItem CreateItem(XElement itemElement, string playlistChannel)
        {
            string channel = (string)itemElement.Attribute("channel") ?? playlistChannel;
            string name = (string)itemElement.Attribute("name") ?? "";

            OptionCollection options = new OptionCollection();
            foreach (XElement optionElement in itemElement.Elements("option"))
            {
                // A missing option id throws ArgumentNullException and a malformed one throws
                // FormatException.
                AddOption(options, new Guid((string)optionElement.Attribute("id")), (string)optionElement.Attribute("value"));
            }
            // These are added after the option elements; a missing id adds nothing, and a missing
            // position adds "0".
            AddOption(options, KnownOptions.IdentifierGuid, (string)itemElement.Attribute("id"));
            AddOption(options, KnownOptions.NameGuid, name);
            AddOption(options, PositionGuid, (string)itemElement.Attribute("position") ?? "0");
            // An option element that already gives the channel number wins over the channel
            // attribute.
            if (!options.OptionExists(LyricPlaylistItemFactory.ChannelNumberID))
                AddOption(options, new Guid(LyricPlaylistItemFactory.ChannelNumberID), channel);

            OptionCollection translated = mOptionTranslator.GenerateTranslatedCollection(options);
            return mItemFactory.CreatePlaylistItem(translated, PositionGuid, name,
                (string)itemElement.Attribute("story") ?? "", channel,
                (string)itemElement.Attribute("device") ?? "", (string)itemElement.Attribute("class") ?? "");
        }

        /// <summary>
        /// A null value adds nothing. For an id that KnownOptions has no Option for, a StringOption
        /// holding the text is used instead.
        /// </summary>
        private static void AddOption(OptionCollection options, Guid id, string value)
        {
            if (value == null)
                return;
            Option option = (KnownOptions.CreateOption(id) as Option) ?? new StringOption(id);
            option.SetValue(value);
            options.AddOption(option);
        }
    }
}
