/*
 * Declares three scans of a ScanResultEntity, each taking a writeToHistory flag; ScanAsync also
 * takes the entity types to look for plus allowAut and alwaysReturnMain flags.
 */
using System.Threading.Tasks;
using Assistant.Data.Entities.Scanner;
using Assistant.Data.Enums.Scanner;

namespace Assistant.Managers.Scanner;

public interface IScannerManager
{
    Task<ScanOutputEntity> ScanAllAsync(ScanResultEntity scanResult, bool writeToHistory);

    Task<ScanGoodOutputEntity> ScanGoodAsync(ScanResultEntity scanResult, bool writeToHistory);

    Task<ScanOutputEntity> ScanAsync(ScanResultEntity scanResult, ScanEntityType[] entityTypes, bool writeToHistory, bool allowAut, bool alwaysReturnMain);
}
