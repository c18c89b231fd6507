/*
 * Builds a Result from a code and a value. A null value gives empty content, an EncodedInput
 * becomes ContentInfo over a reader of its bytes, and any other type throws SigningException.
 */
using System;

internal sealed class ResultFactory
{
    public Result CreateResult(int code, object value)
    {
        if (value == null)
        {
            return new Result(new ResultBody(new ResultCode(code), null));
        }

        if (value is EncodedInput)
        {
            EncodedInput input = (EncodedInput)value;
            bmt reader = null;
            // A failure while reading the bytes or building the reader is rethrown as
            // SigningException, with the original exception kept as the inner exception.
            try
            {
                byte[] data = input.vfl();
                reader = new BufferReader(data);
            }
            catch (Exception ex)
            {
                throw new SigningException(StringTable.fvc(-1510045351), ex);
            }

            ContentInfo info = new ContentInfo(mk.gdk, reader);
            return new Result(new ResultBody(new ResultCode(code), info));
        }

        // Reached only for a non-null value that is not an EncodedInput.
        throw new SigningException(StringTable.fvc(-1510045372));
    }
}
