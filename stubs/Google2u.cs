// Replacement for Google2u's interfaces: what the generated tables (IGoogle2uDB) and their rows (IGoogle2uRow) implement.
namespace Google2u
{
public interface IGoogle2uDB
{
}

public interface IGoogle2uRow
{
    // Text of one language column: 0 EN, 1 SP, 2 FR, 3 pt_BR, 4 RU, 5 CN_Simplified, 6 CN_Taiwan,
    // 7 JPN, 8 GER, 9 ITA, 10 KOR, 11 THAI, 12 MY.
    string GetStringDataByIndex(int index);
}
}
