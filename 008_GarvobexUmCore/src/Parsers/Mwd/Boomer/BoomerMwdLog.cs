/*
 * Result of a Boomer text log parse: the source file name, header, samples and optional extra
 * info, each set once through the constructor.
 */
using ValleVex;

namespace Garvobex.Um.Core.Parsers.Mwd.Boomer
{
    public class BoomerMwdLog
    {
        public BoomerMwdLog(string fileName, BoomerMwdLogHeader header, MwdData mwdData, Maybe<ExtraInfo> extraInfo)
        {
            FileName  = fileName;
            Header    = header;
            MwdData   = mwdData;
            ExtraInfo = extraInfo;
        }

        public string   FileName  { get; }
        public BoomerMwdLogHeader      Header    { get; }
        public MwdData          MwdData   { get; }
        public Maybe<ExtraInfo> ExtraInfo { get; }
    }
}
